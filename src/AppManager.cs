/*
 * Drives a single-scene view state machine: InitManager creates the splash, main menu and how-to
 * views, wires their button events and the InputController events to handlers that change
 * mActiveViewType, and starts a coroutine that swaps the splash for the main menu after
 * mSecondsVisible seconds. Draw then renders whichever view is active on each call, and the AR
 * camera view draws nothing here. InitManager must run before Draw, since Draw uses the views it
 * creates.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Manages the application behavior, coordinating between InputController and ARManager.
/// </summary>
public class AppManager : MonoBehaviour
{
	
	//---------------------
	// Constants
	//---------------------
	//--------------
	// ViewType will be used to manage the different screens/views. (Splash, Main, UI, ArView)
	//--------------
	public enum ViewType
	{
		SPLASHVIEW,
		MAINVIEW,
		UIVIEW,
		ARCAMERAVIEW,
		HOWTO
	};
	public UIEventHandler m_UIEventHandler;
	private SplashScreenView mSplashView;
	private MainMenuScreenView mMainView;
	private HowToScreenView mHowView;
	/// <summary>
	/// Static, so every AppManager instance and any other code share one current view.
	/// </summary>
	public static ViewType mActiveViewType;

	private float mSecondsVisible = 2.0f;
	
	//------------------------------------
	// Init
	//------------------------------------
	public virtual void InitManager()
	{

		mSplashView = new SplashScreenView();
		mMainView = new MainMenuScreenView();
		mHowView = new HowToScreenView();

		mMainView.OnMainMenuButtonTapped += OnMainMenuButtonTapped;
		mMainView.OnHowToButtonTapped += OnHowToButtonTapped;
		m_UIEventHandler.CloseView += OnTappedOnCloseButton;			
			
		// Register to events of interest
		InputController.SingleTapped += OnSingleTapped;
		InputController.DoubleTapped += OnDoubleTapped;
		InputController.BackButtonTapped += OnBackButtonTapped;
		
		// The view types
		//---------------------
		mSplashView.LoadView();
		
		// The coroutine runs only up to its first yield, a wait, at this point; the SPLASHVIEW
		// assignment below therefore happens first and is replaced by MAINVIEW later.
		StartCoroutine(LoadAboutPageForFirstTime());
		
		// Init the view types
		//---------------------
		mActiveViewType = ViewType.SPLASHVIEW;
		
		m_UIEventHandler.Bind();
	}
	
	//------------------------------------
	// Update
	//------------------------------------
	public virtual void UpdateManager()
	{
	}
	
	//------------------------------------
	// Draw
	//------------------------------------
	public virtual void Draw()
	{
		// draws early to allow toast display
		m_UIEventHandler.UpdateView(false);
		// For UIVIEW, UpdateView is called a second time, now with true, after the unconditional
		// call with false above.
		switch (mActiveViewType) 
		{
			case ViewType.SPLASHVIEW:
				mSplashView.UpdateUI(true);
				break;

			case ViewType.MAINVIEW:
				
				mMainView.UpdateUI(true);
				break;
			case ViewType.HOWTO:
				
				mHowView.UpdateUI(true);
				break;
				
			case ViewType.UIVIEW:		
				m_UIEventHandler.UpdateView(true);
				break;
				
			case ViewType.ARCAMERAVIEW:
				// handled in ARManager
				break;
		}
	}
	
	private void OnApplicationPause(bool tf)
	{
		m_UIEventHandler.SetToDefault(tf);
	}
	
	
	//------------------------------------
	// Handlers
	//------------------------------------
	private void OnSingleTapped()
	{
		if (mActiveViewType == ViewType.ARCAMERAVIEW) 
		{
			m_UIEventHandler.TriggerAutoFocus();
		}
	}
	/// <summary>
	/// A double tap only leaves the AR camera view, moving to the UI view; every other view ignores
	/// it.
	/// </summary>
	private void OnDoubleTapped()
	{
		if (mActiveViewType == ViewType.ARCAMERAVIEW) 
		{
			mActiveViewType = ViewType.UIVIEW;
		}
	}
	private void OnTappedOnGoToMainPage()
	{
		mActiveViewType = ViewType.MAINVIEW;
	}
	
	/// <summary>
	/// Back steps outward: the UI view returns to AR, AR and how-to return to the main menu, the
	/// main menu quits the app, and the splash view ignores it.
	/// </summary>
	private void OnBackButtonTapped()
	{
		if (mActiveViewType == ViewType.MAINVIEW) 
		{
			Application.Quit();
		}
		else if (mActiveViewType == ViewType.UIVIEW) 
		{
			mActiveViewType = ViewType.ARCAMERAVIEW;
		}
		else if(mActiveViewType == ViewType.ARCAMERAVIEW)
		{
			mActiveViewType = ViewType.MAINVIEW;
		}
		else if(mActiveViewType == ViewType.HOWTO)
		{
			mActiveViewType = ViewType.MAINVIEW;
		}
	}
	
	private void OnTappedOnCloseButton()
	{
		mActiveViewType = ViewType.ARCAMERAVIEW;
	}
	
	private void OnMainMenuButtonTapped()
	{
		mActiveViewType = ViewType.ARCAMERAVIEW;
	}
	
	private void OnHowToButtonTapped()
	{
		mActiveViewType = ViewType.HOWTO;
	}

	//------------------------------------
	// Loads the AboutPage after a few seconds
	//------------------------------------
	IEnumerator LoadAboutPageForFirstTime()
	{
		yield return new WaitForSeconds(mSecondsVisible);
		// unload the splashview
		mSplashView.UnLoadView();
		mActiveViewType = ViewType.MAINVIEW;
		mMainView.LoadView();
		yield return null;
	}
}
