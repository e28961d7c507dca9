/*
 * Runs a turret that keeps its turntable aimed at the runner and fires pulsar projectiles at it.
 * The turret wakes once the runner is less than 80 units past it in z, then fires on a timer that
 * switches between single shots and bursts. Update starts a Fire coroutine whenever nextFireTime
 * has passed. Fire moves nextFireTime forward before its first yield, so each timer window starts
 * one shot. On death the turret stops firing, hides the charge effect and posts a request to drop
 * stars.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Artillery : Target {

    public Transform turntable;
    public GameObject prePulsar;
    public GameObject projectile;
    public Animation cannonAnim;
    public GameObject explosionPrefab;
    public GameObject lights;
    float nextFireTime;
    bool isActivated;
    public Transform inactiveLookTarget;

    /// <summary>
    /// Shots still to come in the current burst; zero means the turret is not bursting.
    /// </summary>
    int burstCountLeft;

    void Start() {

        lights.SetActive(false);
    }

    public override void Activate() {

        if (!isActivated) {
            // Only the first activation sets the timer, so the first shot comes 0 to 0.7 s later
            // and repeated calls do not push it back.
            nextFireTime = Time.time + Random.Range(0f, 0.7f);
            isActivated = true;
        }
    }

    public override void Deactivate() {

        isActivated = false;
    }

    void Update() {

        if (!isDead) {

            turntable.LookAt(runner.transform);

            if (isActivated) {
                if (Time.time > nextFireTime) {
                    StartCoroutine(Fire());
                }
            } else {

                // Positive when the turret is ahead of the runner, negative once the runner has
                // passed it.
                float dist = transform.position.z - runner.transform.position.z;

                // Example: the turret at z 100 and the runner at z 170 gives -70, which activates
                // the turret; the runner at z 190 gives -90, which does not.
                if (dist > -80f) {
                    Activate();
                }
            }
        }
    }

    IEnumerator Fire() {

        // If we are now bursting.. else we give ourselves some speedup
        if (burstCountLeft == 0) {

            bool isStartBurst = false;
            if (Random.Range(0f, 1f) < burstFreq) {
                isStartBurst = true;
            }

            if (isStartBurst) {
                // Trace with burstAmount 3: this shot leaves 2. The next shot leaves 1 and the one
                // after leaves 0, each burstSpeed apart. That is three shots, and then the normal
                // fireRate delay plus up to 0.3 s resumes.
                burstCountLeft = burstAmount - 1;
                nextFireTime = Time.time + this.burstSpeed;
            } else {
                nextFireTime = Time.time + Random.Range(0f, 0.3f) + this.fireRate;
            }

        } else {

            burstCountLeft--;

            if (burstCountLeft == 0) {
                nextFireTime = Time.time + Random.Range(0f, 0.3f) + this.fireRate;
            } else {
                nextFireTime = Time.time + this.burstSpeed;
            }
        }

        // The timer has already been advanced, so a shot skipped here still uses up its slot.
        float zDiff = runner.transform.position.z - transform.position.z;
        if (zDiff < 0)
            yield break;

        // Hack for now to hide the BonusCaveB double photon fire
        if (runner.currentHitGround != null) {
            if (runner.currentHitGround.gameObject.name.Contains("BonusCaveB"))
                yield break;
        }

        cannonAnim.Play("ArtilleryRecoil");
        GameObject newProjectile = Spawner2.Spawn(projectile, prePulsar.transform.position, prePulsar.transform.rotation);
        newProjectile.GetComponent<ProjectilePulsarBlue>().SetStrength(this.strength);

        Vector3 diff = runner.transform.position - prePulsar.transform.position;
        // Aims ahead of the head along the runner's forward by a quarter of the distance; at 40
        // units away that is 10 units ahead.
        newProjectile.transform.LookAt(runner.head.position + (runner.transform.forward * diff.magnitude / 4));

        prePulsar.SetActive(false);
        yield return new WaitForSeconds(0.3f);

        // The charge effect comes back only while the turret is still active, so a shot still
        // pending when the turret dies leaves it hidden.
        if (isActivated)
            prePulsar.SetActive(true);
    }

    protected override void OnDie() {

        base.OnDie();
        Explode();

        isActivated = false;
        prePulsar.SetActive(false);
        // Turning off the collider keeps the dead turret from being hit again.
        collider.enabled = false;

        turntable.RotateAroundLocal(turntable.transform.right, 10);
    }

    protected override void Explode() {

        Spawner2.Spawn(explosionPrefab, transform.position, Quaternion.identity);

        List<StuffGenerationItem> items = new List<StuffGenerationItem>();
        List<StuffGenerationItem> defItems = new List<StuffGenerationItem>();

        Random.Range(0, 100);

        defItems.Add(new StuffGenerationItem() { type = StuffGenerationItemType.STAR, weight = 1 });

        // The int overload of Random.Range excludes its maximum, so 4 or 5 stars are requested,
        // placed at aimSpot.
        Messenger<Vector3, StuffGenerator>.postMessage(GameMessageType.OnGenerateStuff, this.aimSpot.transform.position, new StuffGenerator() { defItems = defItems, items = items, amount = Random.Range(4, 6), section = this.section });

    }


}
