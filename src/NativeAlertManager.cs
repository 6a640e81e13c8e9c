/*
 * Passes native Android alert answers back to a caller. ShowAlertWindowWithButtons stores three
 * things in static fields: which button label counts as the action, which method to call, and
 * which MonoBehaviour owns it. On any alert button click, that method is invoked after 0.25 s if
 * the label matches. All three fields are cleared either way, so each stored action fires at most
 * once.
 */
using UnityEngine;

public class NativeAlertManager : MonoBehaviour {

	internal static string actionButtonName="none";
	internal static MonoBehaviour _scriptWithFunction;
	internal static string _functionToInvoke=string.Empty;
	internal static NativeAlertManager instance;

	void OnEnable()
	{
		instance = this;
		EtceteraAndroidManager.alertButtonClickedEvent+= OnAlertButtonClicked;
	}
	
	/// <summary>
	/// While disabled, this object stops listening, so clicks in that time leave any stored action
	/// in place.
	/// </summary>
	void OnDisable()
	{
		EtceteraAndroidManager.alertButtonClickedEvent-= OnAlertButtonClicked;
	}

	void OnAlertButtonClicked(string buttonString)
	{	
		if(_scriptWithFunction!=null )
		{	
			if (buttonString==actionButtonName)
			{	
				_scriptWithFunction.Invoke(_functionToInvoke,0.25f);
			}
		}
		// Cleared on every click, including clicks on alerts that were not shown through this
		// class.
		actionButtonName="none";
		_scriptWithFunction= null;
		_functionToInvoke= string.Empty;
	}

	//will display confirmation message with 2 buttons - leaving back button enabled
	internal void ShowAlertWindowWithButtons(string title,string message,string button1,string button2, string actionButton,string funtionToInvoke,MonoBehaviour scriptWithFuntion)
	{
		actionButtonName = actionButton;
		_scriptWithFunction = scriptWithFuntion ;
		_functionToInvoke=funtionToInvoke;
		
		Debug.Log("within Native alert manager"+_scriptWithFunction+"-"+funtionToInvoke);
		EtceteraAndroid.showAlert(title,message,button1,button2);
	}
	
	//will display message with 1 button - leaving back button enabled
	internal void ShowAlertWindowWithButton(string title, string message,string button1 )
	{
		EtceteraAndroid.showAlert(title,message,button1);
	}
}
