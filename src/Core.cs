using UnityEngine;

public class Core : MonoBehaviour {

    public static Core Instance;

	// Use this for initialization
	void Start () {
        // The first instance survives scene loads. Later duplicates destroy themselves, so timers
        // tick only once per frame.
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
        UTimer.Update();
	}
}
