/*
 * Shows a frame-rate readout in the top-left corner; each frame measures 1/deltaTime, and the
 * shown value is refreshed from that reading every half second.
 */
using UnityEngine;

public class FrameCalculator : MonoBehaviour
{

    float fps;
    float m_fps;
    bool upd = true;
    void UpdateFPS()
    {
        upd = true;
        fps = m_fps;
    }

    void Update()
    {
        // A 0.02 s frame gives 50.
        m_fps = 1.0f / Time.deltaTime;
    }
    void OnGUI()
    {

        GUI.Label(new Rect(0, 0, 30, 20), fps.ToString(), new GUIStyle());

        // upd allows only one pending UpdateFPS call, although OnGUI can run several times per
        // frame.
        if (!upd)
            return;

        upd = false;

        Invoke("UpdateFPS", 0.5f);

    }
}
