/*
 * Copies Screen.width into Globe.screenWorldWidth in Awake, before UIStage.Start uses it for list
 * spacing.
 */
using UnityEngine;

public class FishArrange : MonoBehaviour
{
    public FishArrange()
    {

    }
    private void Awake()
    {
        Globe.screenWorldWidth = Screen.width;
        ArrangeDo();
    }
	void Start ()
	{

	}
	
	void Update ()
	{
	    
	}

    private void ArrangeDo()
    {
       
    }
}
