/*
 * Counts frame time and destroys its own GameObject after TimeTillDestroy seconds, so a value of
 * zero destroys it on the first Update.
 */
using UnityEngine;

public class DestroySelf : MonoBehaviour {

    private float RecurringTime;

    public float TimeTillDestroy;

    // Update is called once per frame
    void Update()
    {
        RecurringTime += Time.deltaTime;

        if(RecurringTime >= TimeTillDestroy)
        {
            Destroy(this.gameObject);
        }
    }
}
