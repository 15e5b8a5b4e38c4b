using UnityEngine;

/// <summary>
/// This example show how to mesure FPS(Flame Per Second) simply.
/// </summary>
public class FpsMeasure : MonoBehaviour {
    private int frameCount = 0;
    private float nextTime = 0.0f;
    public GUIText Text;

    void Start()
    {
        this.nextTime = Time.time + 1.0f;
    }

    void Update()
    {
        ++frameCount;
        if (Time.time >= this.nextTime)
        {
            this.Text.text = "FPS : " + frameCount;
            frameCount = 0;
            // Stepping one second from the previous deadline, not from now, keeps reports from
            // drifting; after a stall it steps past every second already gone.
            while (Time.time >= this.nextTime) ++this.nextTime;
        }
    }
}
