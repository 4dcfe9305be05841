/*
 * On each enable, waits three seconds, then shows the dummy criminals and cutscene camera for six
 * seconds and hides both.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RoberyHandler : MonoBehaviour
{
    public GameObject cutSceneCam;
    public GameObject dummyCriminals;

    private void OnEnable()
    {
        StartCoroutine(PoliceStationHandling());
    }


    IEnumerator PoliceStationHandling()
    {
        // Deactivating the object during this wait stops the coroutine before anything is shown.
        yield return new WaitForSeconds(3);
        dummyCriminals.SetActive(true);
        cutSceneCam.SetActive(true);
        yield return new WaitForSeconds(6);
        cutSceneCam.SetActive(false);
        dummyCriminals.SetActive(false);

    }
}
