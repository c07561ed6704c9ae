/*
 * DoPower toggles driving; while it is on, Loop moves the asset along its local -X at 20 units per
 * second and turns it 180° every 5 s, so it shuttles back and forth.
 */
using UnityEngine;

public class X_Drive : X_Power {
    bool driving;
    float speed = 20;
    float direction = -1;
    /// <summary>
    /// Kept while stopped, so a drive toggled back on resumes its interval.
    /// </summary>
    float drivingCounter;

    public X_Drive() {
    }

    public override void DoPower() {
        driving = !driving;
    }

    public override void Loop() {
        base.Loop();

        if (driving) {
            Drive();
        }
    }

    void Drive() {
        asset.transform.Translate(speed * direction * Time.deltaTime, 0, 0);
        drivingCounter += Time.deltaTime;
        if (drivingCounter > 5) {
            asset.transform.Rotate(0, 180, 0);
            drivingCounter = 0;
        }
    }
}
