/*
 * Loading spinner that turns about its Z axis at 720 degrees a second.
 */
using UnityEngine;

public class PreloaderView : BaseView , IPopUps
{
    void Update()
    {
        this.transform.Rotate(Time.deltaTime * 0, Time.deltaTime * 0, Time.deltaTime * -720, Space.Self);
    }
}
