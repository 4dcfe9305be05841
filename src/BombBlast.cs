/*
 * Shows the bomb and a cutscene camera two seconds after the scene starts, then hides only the
 * camera seven seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BombBlast : MonoBehaviour
{
    public GameObject Bomb;
    public GameObject cutSceneCam;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(BombBlastHandler());
    }

    IEnumerator BombBlastHandler()
    {
        yield return new WaitForSeconds(2);
        Bomb.SetActive(true);
        cutSceneCam.SetActive(true);
        yield return new WaitForSeconds(7);
        // The bomb is left active.
        cutSceneCam.SetActive(false);
    }
}
