/*
 * Fills a slider at 0.1 per second and loads scene index 1 once it reaches 0.99.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour 
{

    [SerializeField]
    private Slider loadingslider;
    bool Load;    
	// Use this for initialization
	void Start () 
    {        
        // End and pause screens leave the time scale at 0, and a scaled deltaTime of 0 would never
        // fill the slider.
        Time.timeScale = 1;
	    Load = true;
	    
	}
	
	// Update is called once per frame
	
	void Update () 
    {

        loadingslider.value += Time.deltaTime*.1f;
        if(loadingslider.value >= .99f && Load)
        {
            SceneManager.LoadScene(1);
            Load = false;
        }
        
	}
}
