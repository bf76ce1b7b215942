/*
 * Spawns text from a prefab under a canvas at a given position, optionally in a given colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageManager : MonoBehaviour 
{
	public Canvas messageCanvas;
	public GameObject textDisplay;
	static MessageManager instance;
	public static MessageManager Instance
	{
		get
		{
			return instance;
		}
	}

	/// <summary>
	/// Registration happens in Start, not Awake, so Instance is null for any caller that runs
	/// before this Start. A later duplicate destroys itself.
	/// </summary>
	void Start()
	{
		if (instance == null)
		{
			instance = this;
		}
		else 
		{
			Destroy(gameObject);
		}
    }

	public void DisplayMessage(Vector2 position, string msg)
	{
        GameObject display = Instantiate(textDisplay, position, Quaternion.identity, messageCanvas.transform);
        display.GetComponent<Text>().text = msg;
    }

	public void DisplayMessage(Vector2 position, string msg, Color textColor)
	{
        GameObject display = Instantiate(textDisplay, position, Quaternion.identity, messageCanvas.transform);
        display.GetComponent<Text>().text = msg;
        display.GetComponent<Text>().color = textColor;
    }
}
