/*
 * Removes its object destroyTime seconds after each enable: cached objects go back through
 * Spawner2.Destroy2, others are destroyed by Unity directly.
 */
using UnityEngine;
using System.Collections;

public class DestroyThisTimed : MonoBehaviour {

    public bool isCached;
    public float destroyTime;

    void OnEnable() {

        StartCoroutine(GetRid());

    }

    IEnumerator GetRid() {

        if (isCached) {
            yield return new WaitForSeconds(destroyTime);
            Spawner2.Destroy2(gameObject);
        } else {
            Destroy(gameObject, destroyTime);
            yield break;
        }
    }

}
