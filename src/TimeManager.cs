/*
 * Switches between slow motion and normal time, and sets ins in Start for global access.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour {

	public static TimeManager ins;

    public float slowdownFactor = 0.05f;
    public float slowdownLength = 2f;

	void Start()
	{
		ins = this;
	}
    // Update is called once per frame
    void Update()
    {
    }
    public void DoSlowmotion()
    {
        Time.timeScale = slowdownFactor;
        // The fixed step is scaled along with time, so physics keeps stepping about every 0.02
        // real seconds. At 0.05 the step becomes 0.001.
        Time.fixedDeltaTime = Time.timeScale * .02f;
    }

    public void DoNormalmotion()
    {
        Time.timeScale = 1f;
        Time.fixedDeltaTime = Time.timeScale * .02f;
    }
}
