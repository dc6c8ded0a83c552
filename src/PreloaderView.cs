/*
 * Loading spinner that turns about its Z axis by 720 times the fixed timestep each frame.
 */
using UnityEngine;

public class PreloaderView : BaseView , IPopUps
{
    void Update()
    {
        this.transform.Rotate(Time.fixedDeltaTime * 0, Time.fixedDeltaTime * 0, Time.fixedDeltaTime * -720, Space.Self);
    }
}
