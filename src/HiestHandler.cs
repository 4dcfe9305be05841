/*
 * On each enable, shows the dummy criminals and the cutscene camera, then turns off only the
 * camera after six seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HiestHandler : MonoBehaviour
{
    public GameObject cutSceneCam;
    public GameObject dummyCriminals;

    private void OnEnable()
    {
        StartCoroutine(PoliceStationHandling());
    }


    IEnumerator PoliceStationHandling()
    {
        dummyCriminals.SetActive(true);
        cutSceneCam.SetActive(true);
        yield return new WaitForSeconds(6);
        // The dummy criminals stay active.
        cutSceneCam.SetActive(false);

    }
}
