using UnityEngine;

public class PauseMenu : MonoBehaviour
{
	/// <summary>
	/// Static so other scripts can read the pause state.
	/// </summary>
	public static bool paused = false;
	Rect windowRect ;
	float windowWidth = (Screen.width)/4.5f;
	
	public Texture2D pausedTitle;
	public Texture2D resumeBtn;
	public Texture2D charBtn;
	public Texture2D menuBtn;
	
	/// <summary>
	/// Escape is read with GetKey, which stays true while held; this flag blocks further toggles
	/// until Waiting runs 0.3 s of real time later, paused or not.
	/// </summary>
	bool waited = true;
	float waitedAt;
	
	float buttonWidth;
	float buttonHeight;

	void Start ()
	{
		//Centers the window
		windowRect = new Rect(Screen.width/2 - windowWidth/2, Screen.height/2-windowWidth/2, windowWidth, windowWidth); 

	}
	
	//Waited bool will do what it says it will
	void Waiting()
	{
		waited = true;	
	}
		
	void Update ()
	{
		if (waited == false && Time.realtimeSinceStartup >= waitedAt + 0.3f)
			Waiting();
		//pauses or unpauses the game depending on what key is presses
		if (waited == true && Input.GetKey(KeyCode.Escape))
		{			
			if  (paused == true)
			{
				paused = false;			
			}
			else
			{
				paused = true;			
			}
			waited = false;
			//Waiting is called 0.3 s later at the top of Update, to prevent the game from being paused and unpaused multiple times
			waitedAt = Time.realtimeSinceStartup;
		}
			
	 
	   	if (paused == true)
		{
			Time.timeScale = 0;
			//debug is used for debugging purposes
			print(Time.timeScale);
			Screen.showCursor = true;
		
		}
		else
		{
			Time.timeScale = 1;
			Screen.showCursor = false;
		
		}

	}
	
	
	void  OnGUI ()
	{ 
		if (paused == true)
		{
			windowRect = GUI.Window(0, windowRect, WindowFunction, pausedTitle);
		}
		
		buttonWidth = windowRect.width/1.1f;
		buttonHeight = windowRect.height/4.5f;
	}

	
	void WindowFunction (int id)
	{
		if(GUI.Button (new Rect (windowRect.width/20.1f, windowRect.height/3.5f , buttonWidth,  buttonHeight) , resumeBtn))
		{
			paused = false;							
		}
		if(GUI.Button (new Rect (windowRect.width/20.1f, windowRect.height/3.5f + buttonHeight, buttonWidth,  buttonHeight) , charBtn))
		{
			// Time scale and the pause are reset before loading, since a static timeScale of 0 or
			// paused would otherwise carry into the next scene.
			Time.timeScale = 1;
			paused = false;
			Application.LoadLevel(1);				
		}
		if(GUI.Button (new Rect (windowRect.width/20.1f, windowRect.height/3.5f + buttonHeight*2, buttonWidth,  buttonHeight) , menuBtn))
		{
			Time.timeScale = 1;
			paused = false;
			Application.LoadLevel(0);		
		}
	 
	}

}
