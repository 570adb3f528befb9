/*
 * Shows the current Bolt session list and rebuilds it every two seconds. Update accumulates time,
 * and once the interval passes, the old strips are destroyed. When running as a client, a new
 * strip is made for each session.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JoinSessionPanel : UiPanel {
    [SerializeField] Transform sessionsArea = null;
    [SerializeField] GameObject sessionStripPrefab = null;

    const float updateInterval = 2f;

    float timer;

    List<GameObject> strips = new List<GameObject> ();

    private void Update()
    {
        timer += Time.deltaTime;

        if(timer >= updateInterval)
        {
            // The timer resets to 0 rather than subtracting the interval, so time past 2 seconds
            // is dropped.
            timer = 0;
            ClearListOfSessions();
            GetListOfSessions();
        }
    }

    void ClearListOfSessions()
    {
        foreach (var item in strips) {
            Destroy (item);
        }
        strips = new List<GameObject> ();
    }

    void GetListOfSessions()
    {
        if (BoltNetwork.isRunning && BoltNetwork.isClient)
        {
            foreach (var session in BoltNetwork.SessionList)
            {
                GameObject newStrip = Instantiate(sessionStripPrefab);
                strips.Add(newStrip);

                newStrip.transform.SetParent(sessionsArea.transform);
                // The scale is reset after reparenting, so each strip keeps unit scale under the
                // sessions area.
                newStrip.transform.localScale = new Vector3(1, 1, 1);

                newStrip.GetComponent<SessionStrip>().UpdateSession(session);
            }
        }
        else
        {
            // Outside a running client, the list stays empty and this message prints on every
            // refresh.
            print ("bolt network is down, or you are not a client");
        }
    }
}
