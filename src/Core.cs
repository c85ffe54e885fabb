using UnityEngine;

public class Core : MonoBehaviour {

    public static Core Instance;

	// Use this for initialization
	void Start () {
        // The first instance survives scene loads. Later duplicates destroy themselves.
        if (Instance == null)
        {
            DontDestroyOnLoad(this);
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }
	
	// Update is called once per frame
	void Update () {
        // Only the kept instance ticks the timers, so a duplicate that is destroyed at frame end
        // does not tick them twice.
        if (Instance == this)
            UTimer.Update();
	}
}
