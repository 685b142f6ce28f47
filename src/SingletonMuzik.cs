/*
 * Keeps one background-music object across scene loads: when another object tagged BackMusic
 * already exists, the newcomer destroys itself.
 */
using UnityEngine;
public class SingletonMuzik: MonoBehaviour {
    void Awake() {
        GameObject[] objs = GameObject.FindGameObjectsWithTag("BackMusic");
        if (objs.Length > 1)
        {
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(this.gameObject);
    }
}
