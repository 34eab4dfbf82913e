/*
 * Measures the frame rate and can show it: Update keeps a smoothed unscaled frame time, OnGUI
 * draws it in the top-left corner while verfps is set, and the Return key toggles verfps through
 * cambiarbool.
 */
using UnityEngine;

public class fps : MonoBehaviour
{
    float deltaTime;
    [SerializeField]
    private int cantidadfps;
    [SerializeField]
    private bool verfps;
    [SerializeField]
    private Color color;
    void Update()
    {
        Application.targetFrameRate = cantidadfps;
        // Each frame moves the running average 10% toward the newest frame time, e.g. an average
        // of 0.020 s and a new frame of 0.010 s gives 0.019 s.
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
        if (Input.GetKeyDown(KeyCode.Return))
        {
            cambiarbool();
        }
    }
    private void OnGUI()
    {
        if (verfps)
        {
            int w = Screen.width;
            int h = Screen.height;
            GUIStyle style = new GUIStyle();

            // The label height and font size are 3% of screen height, with integer division, e.g.
            // 1080 px gives 32.
            Rect rect = new Rect(0, 0, w, h * 3 / 100);
            style.alignment = TextAnchor.UpperLeft;
            style.fontSize = h * 3 / 100;
            style.normal.textColor = color;
            float msec = deltaTime * 1000.0f;
            float fps = 1.0f / deltaTime;
            string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
            GUI.Label(rect, text, style);          
        }
        
    }
    public void cambiarbool()
    {
        if (verfps == false)
        {
            verfps = true;
        }
        else
        {
            verfps = false;
        }
    }   
}
