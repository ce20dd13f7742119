/*
 * Shows a roman numeral sprite on this object's UISprite: index 0, 1 and 2 select "I", "II" and
 * "III", and any other index sets an empty sprite name.
 */
using UnityEngine;

public class CardNumber : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void ChangeCardNumber(int index)
    {
        string tempString = string.Empty;
        
        if (index == 0)
        {
            tempString = "I";
        }
        else if (index == 1)
        {
            tempString = "II";
        }
        else if (index == 2)
        {
            tempString = "III";
        }
        
        UISprite sprite = GetComponent<UISprite>();
        sprite.spriteName = string.Empty+tempString;
    }
}
