using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Shows average FPS over each interval with the min and max single-frame FPS.
/// </summary>
public class DisplayFPS : MonoBehaviour
{
    Text guiText;

    public float updateInterval = 0.5f;

    private float accum = 0; // FPS accumulated over the interval
    private int frames = 0; // Frames drawn over the interval
    private float timeleft; // Left time for current interval

    int max = 0;                        //макс
    int min = 2000;                    //мин

    void Start()
    {

        guiText = GetComponent<Text>( );
        if (!guiText)
        {
            Debug.Log("UtilityFramesPerSecond needs a GUIText component!");
            enabled = false;
            return;
        }
        timeleft = updateInterval;
    }

    void Update()
    {
        timeleft -= Time.deltaTime;
        // Scaled by timeScale, so a paused or slowed game reads lower; deltaTime of zero would
        // divide by zero.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        int fps = Mathf.RoundToInt(1.0f / Time.deltaTime);          //Дэльте времени присваиваем округлённый fps
        max = Mathf.Max(max, fps);
        min = Mathf.Min(min, fps);

        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0)
        {
            // E.g. 30 frames at 1/60 s add 1800; 1800/30 gives 60 FPS.
            float avgFps = accum / frames;
            string format = System.String.Format("{0:F0} FPS <size=28>[{1} - {2}]</size>", avgFps, min, max);        //вывод на экран FPS, мин, макс
            guiText.text = format;

            // Red below 200, yellow below 250, otherwise black.
            if (avgFps < 200f)
                guiText.color = Color.red;
            else if (avgFps < 250f)
                guiText.color = Color.yellow;
            else
                guiText.color = Color.black;
            timeleft = updateInterval;                  //обновляем дэльту
            accum = 0.0f;                               
            frames = 0;

            max = 0;                    //Сбрасываем обратно максимальные - стандартные и минимальные - стандартные. Иначе они будут обновляться на всём протяжении игры.
            min = 2000;
        }
    }
}
