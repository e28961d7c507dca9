/*
 * Runs a mine that pops up on Start with a bouncing iTween move. When that move finishes,
 * StartBounce begins an endless bob and a texture flash made by shifting UVs. Death does not
 * explode the mine straight away: Detonate beeps for 0.6 s, pushes the player with a force, spawns
 * the explosion and destroys the object. A flag lets the detonation run only once.
 */
using UnityEngine;
using System.Collections;

public class Mine : Target {
    public GameObject explosionPrefab;
    public GameObject mineObj;
    
    public AudioClip mineBeep;
    
    Mesh mesh;
    Vector2[] origUVs;
    

    public override void Activate() {
        
        // Health goes back to 1 each time the mine activates.
        health = 1f;
        
        Vector3 loc = mineObj.transform.localPosition;
        loc.z += 0.6f;
        
        iTween.MoveTo(mineObj, iTween.Hash(
            "time", 0.6f,
            "position", loc,	
            "islocal", true,
            "easetype" , iTween.EaseType.easeOutBounce,
            "oncomplete", "StartBounce",
            "oncompletetarget", this.gameObject));
    }
	
    void StartBounce() {
	    
        StartCoroutine(Flash());
		
        Vector3 loc = mineObj.transform.localPosition;
        loc.z += 0.2f;
		
        iTween.MoveTo(mineObj, iTween.Hash(
            "time", 1f,
            "position", loc,
            "islocal", true,
            "easetype" , iTween.EaseType.easeInOutSine,
            "looptype" , iTween.LoopType.pingPong));
    }
	
    // Use this for initialization
    void Start() {
        Activate();
        mesh = mineObj.GetComponent<MeshFilter>().mesh;
        // The original UVs are copied so each flash step adds its offset to them, and the offset
        // does not build up.
        origUVs = (Vector2[])mesh.uv.Clone();
    }

    IEnumerator Beep() {
		while (true) {
        audio.PlayOneShot(mineBeep, AudioListener.volume);
        yield return new WaitForSeconds(0.1f);
		}
    }

    IEnumerator Flash() {
        bool isOn = true;
        while (true) {
            UpdateFlash(isOn);
            isOn = !isOn;
            yield return new WaitForSeconds(0.2f);
        }
    }
	
    void UpdateFlash(bool isOn) {
        Vector2[] specialUVs = mesh.uv;

        // Shifts u by half the texture while on; an original u of 0.2 shows as 0.7 and then
        // returns to 0.2.
        float off = isOn ? 0.5f : 0f;

        for (int i = 0; i < specialUVs.Length; i++) {
            // origUVs must have as many entries as the mesh has UVs, which holds while the mesh
            // stays the one cached in Start.
            Vector2 origUV = origUVs[i];
            Vector2 overrideUV = specialUVs[i];

            overrideUV.x = origUV.x + off;
            specialUVs[i] = overrideUV;
        }

        mesh.uv = specialUVs;

    }

    protected override void OnDie() {
		StartCoroutine( Detonate() );
    }
	
    protected override void Explode() {}
    /// <summary>
    /// Guards against repeated OnDie calls, so only one beep loop and one explosion happen.
    /// </summary>
    bool hasDetonated;
    public IEnumerator Detonate() {
        if( !hasDetonated ) {
            hasDetonated = true;
            StartCoroutine(Beep());
            yield return new WaitForSeconds(0.6f);
            // The force centres on the mine and has no set direction, with a maximum of 25 that
            // falls off by 4.
            Messenger<CharacterImpact>.postMessage(GameMessageType.OnPlayerForce, new CharacterImpact() { 
                location = this.transform.position,
                direction = Vector3.zero ,
                presetImpact = -1, 
                maxImpact = 25,
                impactFalloff = 4,
                damageMult = 2
            });
            Spawner2.Spawn(explosionPrefab, this.transform.position, Quaternion.identity);
            GameObject.Destroy(this.gameObject);
        }
    }
}
