/*
 * Refreshes every move button by calling its Start again.
 */
using UnityEngine;

public class MoveButtonsManager : MonoBehaviour
{
	public static MoveButtonsManager instance;
	public BalletMovesButton[] buttonScripts;	
	void Awake ()
	{
		instance = this;	
	}
		
	public void Refresh ()
	{
		for (int i =0; i < buttonScripts.Length; i++) 
		{
			buttonScripts[i].Start();
		}
	}
}
