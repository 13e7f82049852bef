/*
 * Runs a tour-selection screen of eight cards, indexed 0 to 7 in the order sWorld, sShangHai,
 * sChina, sIndia, sGerMan, sAmerica, sWelsh, sWuxi, and that index is also the tour id passed to
 * checkmoney and stored in ShareNetWork.player.tourId. Each card has a front content object and an
 * info object, and one private flag per card records whether the front is showing. An info button
 * flips a card with iTween: CallInfo* turns it edge-on, complete* swaps content for info and
 * finishes the turn, and a completeWorldN callback later turns it back and sets the flag again. A
 * tap on a card either refreshes the port when ShareNetWork.baotri is nonzero, enters the
 * tournament after a money check, or flips an open card back. CallNext and CallPrev work out the
 * card nearest the camera on x, close any open cards, and move the camera one card along.
 */
using UnityEngine;
using System.Collections;
using UnityPluginForWindowsPhone;

public class SelectTour : MonoBehaviour
{
	/// <summary>
	/// Card roots in index order 0 to 7; initcurrentView, CallNext and CallPrev depend on this
	/// order matching the tour ids used by the Call* tap handlers.
	/// </summary>
	public GameObject sWorld;

	public GameObject sShangHai;

	public GameObject sChina;

	public GameObject sIndia;

	public GameObject sGerMan;

	public GameObject sAmerica;

	public GameObject sWelsh;

	public GameObject sWuxi;

	/// <summary>
	/// Each card has a content/info pair: the content object is visible while the card faces front,
	/// and the info object is visible once the card has been flipped.
	/// </summary>
	public GameObject sWorldContent;

	public GameObject sWorldInfo;

	public GameObject sShangHaiContent;

	public GameObject sShangHaiInfo;

	public GameObject BottomPublic;

	public GameObject TopLogo;

	/// <summary>
	/// Label in the money dialog that receives the required amount as text from checkmoney.
	/// </summary>
	public GameObject tvReqMoney;

	public GameObject ScrollTour;

	public GameObject sFrofile;

	/// <summary>
	/// Money dialog, shown in place of ScrollTour and sFrofile; CallNo and OnDisable reverse that
	/// swap.
	/// </summary>
	public GameObject sFrameReq;

	/// <summary>
	/// Camera moved by CallNext and CallPrev; its x position is the only input to initcurrentView.
	/// </summary>
	public GameObject ViewCamera;

	public GameObject ScrollTourView;

	public GameObject ScrollMenuView;

	public GameObject PanelMenu;

	public GameObject PanelTour;

	/// <summary>
	/// One label per entry of ShareNetWork.player._tournumberplayer, filled by index in OnEnable,
	/// so it needs at least that many elements.
	/// </summary>
	public GameObject[] NumPlayer;

	/// <summary>
	/// Front-facing flags, one per card; false from the moment a CallInfo* flip starts until the
	/// matching completeWorldN has finished turning the card back.
	/// </summary>
	private bool isworld;

	private bool isshanghai;

	private bool ischina;

	private bool isindia;

	private bool isgerman;

	private bool isamerican;

	private bool iswesh;

	private bool isw;

	/// <summary>
	/// True while the money dialog is open; OnDisable reads it to restore the scroll and profile
	/// views.
	/// </summary>
	private bool isshowdialog;

	/// <summary>
	/// Index 0 to 7 of the card the camera is on; CallNext and CallPrev rebuild it from positions
	/// before using it.
	/// </summary>
	private int currView;

	public GoogleAnalyticsV3 sgoogleanalytics;

	public GameObject schinacontent;

	public GameObject schinainfo;

	public GameObject sindiacontent;

	public GameObject sindiainfo;

	public GameObject sgermancontent;

	public GameObject sgermaninfo;

	public GameObject samericalcontent;

	public GameObject samericalinfo;

	public GameObject sweshcontent;

	public GameObject sweshinfo;

	public GameObject swuxicontent;

	public GameObject swuxiinfo;

	private void Start()
	{
		// Every card starts front-facing, so the first tap on any card takes the tournament branch
		// rather than the flip-back branch.
		isworld = true;
		isshanghai = true;
		ischina = true;
		isindia = true;
		// Chained assignment sets the last four flags to true in one statement.
		isgerman = (isamerican = (iswesh = (isw = true)));
		currView = 0;
	}

	private void OnEnable()
	{
		// Resets shared ShareNetWork values every time the screen is activated, not just on the
		// first activation.
		ShareNetWork.sizewaittour = 0;
		ShareNetWork.isshowdialogpublic = false;
		ListAudio.numsound.Add("0");
		ShareNetWork.iApps = 3;
		// The loop bound comes from the player data, not from NumPlayer, so a shorter NumPlayer
		// array would throw here.
		for (int i = 0; i < ShareNetWork.player._tournumberplayer.Length; i++)
		{
			// Concatenating with string.Empty turns the count into label text.
			NumPlayer[i].GetComponent<UILabel>().text = string.Empty + ShareNetWork.player._tournumberplayer[i];
		}
	}

	private void OnDisable()
	{
		// Closes an open money dialog before the object goes inactive, so the screen comes back
		// with the scroll and profile showing.
		if (isshowdialog)
		{
			isshowdialog = false;
			sFrameReq.SetActive(false);
			ScrollTour.SetActive(true);
			sFrofile.SetActive(true);
		}
		// Flips back any card left on its info side; the flags only become true again when the
		// completeWorldN callbacks run.
		xulydongcuainfotour();
	}

	private void xulydongcuainfotour()
	{
		// Each open card has its info hidden at once and is rotated to (0, -90, -10) over 1 s; the
		// named oncomplete callback then restores the content, turns the card to zero and sets the
		// flag back to true.
		if (!isworld)
		{
			sWorldInfo.SetActive(false);
			iTween.RotateTo(sWorld, iTween.Hash("x", 0, "y", -90, "z", -10, "time", 1f, "oncomplete", "completeWorld0", "onCompleteTarget", gameObject));
		}
		if (!isshanghai)
		{
			sShangHaiInfo.SetActive(false);
			iTween.RotateTo(sShangHai, iTween.Hash("x", 0, "y", -90, "z", -10, "time", 1f, "oncomplete", "completeWorld1", "onCompleteTarget", gameObject));
		}
		if (!ischina)
		{
			schinainfo.SetActive(false);
			iTween.RotateTo(sChina, iTween.Hash("x", 0, "y", -90, "z", -10, "time", 1f, "oncomplete", "completeWorld2", "onCompleteTarget", gameObject));
		}
		if (!isindia)
		{
			sindiainfo.SetActive(false);
			iTween.RotateTo(sIndia, iTween.Hash("x", 0, "y", -90, "z", -10, "time", 1f, "oncomplete", "completeWorld3", "onCompleteTarget", gameObject));
		}
		if (!isgerman)
		{
			sgermaninfo.SetActive(false);
			iTween.RotateTo(sGerMan, iTween.Hash("x", 0, "y", -90, "z", -10, "time", 1f, "oncomplete", "completeWorld4", "onCompleteTarget", gameObject));
		}
		if (!isamerican)
		{
			samericalinfo.SetActive(false);
			iTween.RotateTo(sAmerica, iTween.Hash("x", 0, "y", -90, "z", -10, "time", 1f, "oncomplete", "completeWorld5", "onCompleteTarget", gameObject));
		}
		if (!iswesh)
		{
			sweshinfo.SetActive(false);
			iTween.RotateTo(sWelsh, iTween.Hash("x", 0, "y", -90, "z", -10, "time", 1f, "oncomplete", "completeWorld6", "onCompleteTarget", gameObject));
		}
		if (!isw)
		{
			swuxiinfo.SetActive(false);
			iTween.RotateTo(sWuxi, iTween.Hash("x", 0, "y", -90, "z", -10, "time", 1f, "oncomplete", "completeWorld7", "onCompleteTarget", gameObject));
		}
	}

	/// <summary>
	/// Compares the player's money with a fixed price per tour id: 0 costs 2000, 1 costs 10000, 2
	/// costs 20000, 3 costs 40000, 4 costs 60000, 5 costs 100000, 6 costs 500000 and 7 costs
	/// 1000000. The comparison is strict, so money equal to the price passes. For example, id 3
	/// with 35000 writes "40000" into the dialog, swaps the scroll and profile for the dialog, and
	/// returns false. An id outside 0 to 7 returns true without any check.
	/// </summary>
	private bool checkmoney(int tourid)
	{
		if (tourid == 0 && ShareNetWork.player.moneys < 2000)
		{
			isshowdialog = true;
			tvReqMoney.GetComponent<UILabel>().text = "2000";
			ScrollTour.SetActive(false);
			sFrofile.SetActive(false);
			sFrameReq.SetActive(true);
			return false;
		}
		if (tourid == 1 && ShareNetWork.player.moneys < 10000)
		{
			isshowdialog = true;
			tvReqMoney.GetComponent<UILabel>().text = "10000";
			ScrollTour.SetActive(false);
			sFrofile.SetActive(false);
			sFrameReq.SetActive(true);
			return false;
		}
		if (tourid == 2 && ShareNetWork.player.moneys < 20000)
		{
			isshowdialog = true;
			tvReqMoney.GetComponent<UILabel>().text = "20000";
			ScrollTour.SetActive(false);
			sFrofile.SetActive(false);
			sFrameReq.SetActive(true);
			return false;
		}
		if (tourid == 3 && ShareNetWork.player.moneys < 40000)
		{
			isshowdialog = true;
			tvReqMoney.GetComponent<UILabel>().text = "40000";
			ScrollTour.SetActive(false);
			sFrofile.SetActive(false);
			sFrameReq.SetActive(true);
			return false;
		}
		if (tourid == 4 && ShareNetWork.player.moneys < 60000)
		{
			isshowdialog = true;
			tvReqMoney.GetComponent<UILabel>().text = "60000";
			ScrollTour.SetActive(false);
			sFrofile.SetActive(false);
			sFrameReq.SetActive(true);
			return false;
		}
		if (tourid == 5 && ShareNetWork.player.moneys < 100000)
		{
			isshowdialog = true;
			tvReqMoney.GetComponent<UILabel>().text = "100000";
			ScrollTour.SetActive(false);
			sFrofile.SetActive(false);
			sFrameReq.SetActive(true);
			return false;
		}
		if (tourid == 6 && ShareNetWork.player.moneys < 500000)
		{
			isshowdialog = true;
			tvReqMoney.GetComponent<UILabel>().text = "500000";
			ScrollTour.SetActive(false);
			sFrofile.SetActive(false);
			sFrameReq.SetActive(true);
			return false;
		}
		if (tourid == 7 && ShareNetWork.player.moneys < 1000000)
		{
			isshowdialog = true;
			tvReqMoney.GetComponent<UILabel>().text = "1000000";
			ScrollTour.SetActive(false);
			sFrofile.SetActive(false);
			sFrameReq.SetActive(true);
			return false;
		}
		return true;
	}

	public void CallYes()
	{
		// Opens the Shop level only when none of the three shared ShareNetWork or MuaGoldControl
		// conditions blocks it; otherwise the button does nothing.
		if (!MuaGoldControl.inmuagold && !ShareNetWork.isdangogameovertattay && ShareNetWork.iGameOver != 5)
		{
			// Set before the level load is requested, with a 0.5 s fade.
			ShareNetWork.iCallShop = 1;
			AutoFade.LoadLevel("Shop", 0.5f, 0.2f, Color.clear);
		}
	}

	public void CallNo()
	{
		// Mirrors the dialog branch in OnDisable: clears the flag and puts the scroll and profile
		// back.
		isshowdialog = false;
		sFrameReq.SetActive(false);
		ScrollTour.SetActive(true);
		sFrofile.SetActive(true);
	}

	private void initcurrentView()
	{
		// Only x positions are compared, so the cards are assumed to be laid out along the x axis.
		float x = ViewCamera.transform.position.x;
		float x2 = sWorld.transform.position.x;
		float x3 = sShangHai.transform.position.x;
		float x4 = sChina.transform.position.x;
		float x5 = sIndia.transform.position.x;
		float x6 = sGerMan.transform.position.x;
		float x7 = sAmerica.transform.position.x;
		float x8 = sWelsh.transform.position.x;
		float x9 = sWuxi.transform.position.x;
		// Each branch picks a card only when its distance to the camera is strictly smaller than
		// all seven others. On a tie no branch matches and the result is 0. For example, with the
		// camera at x 5 and cards 0 and 1 at x 0 and 10, both distances are 5, so neither branch
		// passes and currView falls to 0.
		if (System.Math.Abs(x - x2) < System.Math.Abs(x - x3) && System.Math.Abs(x - x2) < System.Math.Abs(x - x4) && System.Math.Abs(x - x2) < System.Math.Abs(x - x5) && System.Math.Abs(x - x2) < System.Math.Abs(x - x6) && System.Math.Abs(x - x2) < System.Math.Abs(x - x7) && System.Math.Abs(x - x2) < System.Math.Abs(x - x8) && System.Math.Abs(x - x2) < System.Math.Abs(x - x9))
		{
			currView = 0;
		}
		else if (System.Math.Abs(x - x3) < System.Math.Abs(x - x2) && System.Math.Abs(x - x3) < System.Math.Abs(x - x4) && System.Math.Abs(x - x3) < System.Math.Abs(x - x5) && System.Math.Abs(x - x3) < System.Math.Abs(x - x6) && System.Math.Abs(x - x3) < System.Math.Abs(x - x7) && System.Math.Abs(x - x3) < System.Math.Abs(x - x8) && System.Math.Abs(x - x3) < System.Math.Abs(x - x9))
		{
			currView = 1;
		}
		else if (System.Math.Abs(x - x4) < System.Math.Abs(x - x2) && System.Math.Abs(x - x4) < System.Math.Abs(x - x3) && System.Math.Abs(x - x4) < System.Math.Abs(x - x5) && System.Math.Abs(x - x4) < System.Math.Abs(x - x6) && System.Math.Abs(x - x4) < System.Math.Abs(x - x7) && System.Math.Abs(x - x4) < System.Math.Abs(x - x8) && System.Math.Abs(x - x4) < System.Math.Abs(x - x9))
		{
			currView = 2;
		}
		else if (System.Math.Abs(x - x5) < System.Math.Abs(x - x2) && System.Math.Abs(x - x5) < System.Math.Abs(x - x3) && System.Math.Abs(x - x5) < System.Math.Abs(x - x4) && System.Math.Abs(x - x5) < System.Math.Abs(x - x6) && System.Math.Abs(x - x5) < System.Math.Abs(x - x7) && System.Math.Abs(x - x5) < System.Math.Abs(x - x8) && System.Math.Abs(x - x5) < System.Math.Abs(x - x9))
		{
			currView = 3;
		}
		else if (System.Math.Abs(x - x6) < System.Math.Abs(x - x2) && System.Math.Abs(x - x6) < System.Math.Abs(x - x3) && System.Math.Abs(x - x6) < System.Math.Abs(x - x4) && System.Math.Abs(x - x6) < System.Math.Abs(x - x5) && System.Math.Abs(x - x6) < System.Math.Abs(x - x7) && System.Math.Abs(x - x6) < System.Math.Abs(x - x8) && System.Math.Abs(x - x6) < System.Math.Abs(x - x9))
		{
			currView = 4;
		}
		else if (System.Math.Abs(x - x7) < System.Math.Abs(x - x2) && System.Math.Abs(x - x7) < System.Math.Abs(x - x3) && System.Math.Abs(x - x7) < System.Math.Abs(x - x4) && System.Math.Abs(x - x7) < System.Math.Abs(x - x6) && System.Math.Abs(x - x7) < System.Math.Abs(x - x5) && System.Math.Abs(x - x7) < System.Math.Abs(x - x8) && System.Math.Abs(x - x7) < System.Math.Abs(x - x9))
		{
			currView = 5;
		}
		else if (System.Math.Abs(x - x8) < System.Math.Abs(x - x2) && System.Math.Abs(x - x8) < System.Math.Abs(x - x3) && System.Math.Abs(x - x8) < System.Math.Abs(x - x4) && System.Math.Abs(x - x8) < System.Math.Abs(x - x6) && System.Math.Abs(x - x8) < System.Math.Abs(x - x7) && System.Math.Abs(x - x8) < System.Math.Abs(x - x5) && System.Math.Abs(x - x8) < System.Math.Abs(x - x9))
		{
			currView = 6;
		}
		else if (System.Math.Abs(x - x9) < System.Math.Abs(x - x2) && System.Math.Abs(x - x9) < System.Math.Abs(x - x3) && System.Math.Abs(x - x9) < System.Math.Abs(x - x4) && System.Math.Abs(x - x9) < System.Math.Abs(x - x6) && System.Math.Abs(x - x9) < System.Math.Abs(x - x7) && System.Math.Abs(x - x9) < System.Math.Abs(x - x8) && System.Math.Abs(x - x9) < System.Math.Abs(x - x5))
		{
			currView = 7;
		}
		else
		{
			// Fallback for ties, which also sends an exactly-between camera back to index 0.
			currView = 0;
		}
	}

	public void CallNext()
	{
		// Rebuilds currView from the camera's current x instead of trusting the stored value, then
		// closes any open cards before moving.
		initcurrentView();
		xulydongcuainfotour();
		// At the last card (7) there is nothing further, so the camera stays where it is.
		if (currView >= 7)
		{
			return;
		}
		currView++;
		// The camera tweens to the whole position of the target card (x, y and z) over 0.5 s.
		switch (currView)
		{
		case 0:
			iTween.MoveTo(ViewCamera, sWorld.transform.position, 0.5f);
			break;
		case 1:
			iTween.MoveTo(ViewCamera, sShangHai.transform.position, 0.5f);
			break;
		case 2:
			iTween.MoveTo(ViewCamera, sChina.transform.position, 0.5f);
			break;
		case 3:
			iTween.MoveTo(ViewCamera, sIndia.transform.position, 0.5f);
			break;
		case 4:
			iTween.MoveTo(ViewCamera, sGerMan.transform.position, 0.5f);
			break;
		case 5:
			iTween.MoveTo(ViewCamera, sAmerica.transform.position, 0.5f);
			break;
		case 6:
			iTween.MoveTo(ViewCamera, sWelsh.transform.position, 0.5f);
			break;
		case 7:
			iTween.MoveTo(ViewCamera, sWuxi.transform.position, 0.5f);
			break;
		}
	}

	public void CallPrev()
	{
		initcurrentView();
		xulydongcuainfotour();
		// At the first card (0) CallPrev has nowhere to go and returns without moving the camera.
		if (currView <= 0)
		{
			return;
		}
		currView--;
		switch (currView)
		{
		case 0:
			iTween.MoveTo(ViewCamera, sWorld.transform.position, 0.5f);
			break;
		case 1:
			iTween.MoveTo(ViewCamera, sShangHai.transform.position, 0.5f);
			break;
		case 2:
			iTween.MoveTo(ViewCamera, sChina.transform.position, 0.5f);
			break;
		case 3:
			iTween.MoveTo(ViewCamera, sIndia.transform.position, 0.5f);
			break;
		case 4:
			iTween.MoveTo(ViewCamera, sGerMan.transform.position, 0.5f);
			break;
		case 5:
			iTween.MoveTo(ViewCamera, sAmerica.transform.position, 0.5f);
			break;
		case 6:
			iTween.MoveTo(ViewCamera, sWelsh.transform.position, 0.5f);
			break;
		case 7:
			iTween.MoveTo(ViewCamera, sWuxi.transform.position, 0.5f);
			break;
		}
	}

	/// <summary>
	/// Swaps the tour scroll and panel for the menu scroll and panel; the tour object going
	/// inactive triggers OnDisable here if it is among them.
	/// </summary>
	public void CallBack()
	{
		ScrollTourView.SetActive(false);
		PanelTour.SetActive(false);
		ScrollMenuView.SetActive(true);
		PanelMenu.SetActive(true);
	}

	public void CallInfoWorld()
	{
		// The flag drops before the flip starts, so a tap on the card during the animation already
		// takes the flip-back branch of CallWorld.
		isworld = false;
		// Turns the card edge-on (y 90) over 1 s; iTween then calls the method named by the
		// "oncomplete" string on this gameObject, so renaming completeWorld breaks the flip
		// without any compile error.
		iTween.RotateTo(sWorld, iTween.Hash("x", 0, "y", 90, "time", 1f, "oncomplete", "completeWorld", "onCompleteTarget", gameObject));
	}

	private void completeWorld()
	{
		// Hides the front while the card is edge-on, then turns it on to y 180 over 1.5 s; the
		// coroutine shows the info 0.4 s into that turn.
		sWorldContent.SetActive(false);
		StartCoroutine(completeWorld180());
		Vector3 amount = new Vector3(0f, 180f, 0f);
		iTween.RotateTo(sWorld, amount, 1.5f);
	}

	private IEnumerator completeWorld180()
	{
		// The 0.4 s delay makes the info appear partway through the second rotation instead of at
		// the edge-on point.
		yield return new WaitForSeconds(0.4f);
		sWorldInfo.SetActive(true);
	}

	public void CallInfoShangHai()
	{
		// Same flip as CallInfoWorld, for card 1; the oncomplete string must match
		// completeShangHai.
		isshanghai = false;
		iTween.RotateTo(sShangHai, iTween.Hash("x", 0, "y", 90, "time", 1f, "oncomplete", "completeShangHai", "onCompleteTarget", gameObject));
	}

	private void completeShangHai()
	{
		sShangHaiContent.SetActive(false);
		StartCoroutine(completeShangHai180());
		Vector3 amount = new Vector3(0f, 180f, 0f);
		iTween.RotateTo(sShangHai, amount, 1.5f);
	}

	private IEnumerator completeShangHai180()
	{
		yield return new WaitForSeconds(0.4f);
		sShangHaiInfo.SetActive(true);
	}

	public void CallInfoChiNa()
	{
		// Same flip pattern for card 2, finishing in completeChiNa.
		ischina = false;
		iTween.RotateTo(sChina, iTween.Hash("x", 0, "y", 90, "time", 1f, "oncomplete", "completeChiNa", "onCompleteTarget", gameObject));
	}

	private void completeChiNa()
	{
		schinacontent.SetActive(false);
		StartCoroutine(completeChiNa180());
		Vector3 amount = new Vector3(0f, 180f, 0f);
		iTween.RotateTo(sChina, amount, 1.5f);
	}

	private IEnumerator completeChiNa180()
	{
		yield return new WaitForSeconds(0.4f);
		schinainfo.SetActive(true);
	}

	public void CallInfoIndia()
	{
		// Same flip pattern for card 3, finishing in completeIndia.
		isindia = false;
		iTween.RotateTo(sIndia, iTween.Hash("x", 0, "y", 90, "time", 1f, "oncomplete", "completeIndia", "onCompleteTarget", gameObject));
	}

	private void completeIndia()
	{
		sindiacontent.SetActive(false);
		StartCoroutine(completeIndia180());
		Vector3 amount = new Vector3(0f, 180f, 0f);
		iTween.RotateTo(sIndia, amount, 1.5f);
	}

	private IEnumerator completeIndia180()
	{
		yield return new WaitForSeconds(0.4f);
		sindiainfo.SetActive(true);
	}

	public void CallInfoGerMan()
	{
		// Same flip pattern for card 4, finishing in completeGerMan.
		isgerman = false;
		iTween.RotateTo(sGerMan, iTween.Hash("x", 0, "y", 90, "time", 1f, "oncomplete", "completeGerMan", "onCompleteTarget", gameObject));
	}

	private void completeGerMan()
	{
		sgermancontent.SetActive(false);
		StartCoroutine(completeGerMan180());
		Vector3 amount = new Vector3(0f, 180f, 0f);
		iTween.RotateTo(sGerMan, amount, 1.5f);
	}

	private IEnumerator completeGerMan180()
	{
		yield return new WaitForSeconds(0.4f);
		sgermaninfo.SetActive(true);
	}

	public void CallInfoAmerical()
	{
		// Same flip pattern for card 5, finishing in completeAmerical.
		isamerican = false;
		iTween.RotateTo(sAmerica, iTween.Hash("x", 0, "y", 90, "time", 1f, "oncomplete", "completeAmerical", "onCompleteTarget", gameObject));
	}

	private void completeAmerical()
	{
		samericalcontent.SetActive(false);
		StartCoroutine(completeAmerical180());
		Vector3 amount = new Vector3(0f, 180f, 0f);
		iTween.RotateTo(sAmerica, amount, 1.5f);
	}

	private IEnumerator completeAmerical180()
	{
		yield return new WaitForSeconds(0.4f);
		samericalinfo.SetActive(true);
	}

	public void CallInfoWesh()
	{
		// Same flip pattern for card 6, finishing in completeWesh.
		iswesh = false;
		iTween.RotateTo(sWelsh, iTween.Hash("x", 0, "y", 90, "time", 1f, "oncomplete", "completeWesh", "onCompleteTarget", gameObject));
	}

	private void completeWesh()
	{
		sweshcontent.SetActive(false);
		StartCoroutine(completeWesh180());
		Vector3 amount = new Vector3(0f, 180f, 0f);
		iTween.RotateTo(sWelsh, amount, 1.5f);
	}

	private IEnumerator completeWesh180()
	{
		yield return new WaitForSeconds(0.4f);
		sweshinfo.SetActive(true);
	}

	public void CallInfoWuxi()
	{
		// Same flip pattern for card 7, finishing in completeWuxi.
		isw = false;
		iTween.RotateTo(sWuxi, iTween.Hash("x", 0, "y", 90, "time", 1f, "oncomplete", "completeWuxi", "onCompleteTarget", gameObject));
	}

	private void completeWuxi()
	{
		swuxicontent.SetActive(false);
		StartCoroutine(completeWuxi180());
		Vector3 amount = new Vector3(0f, 180f, 0f);
		iTween.RotateTo(sWuxi, amount, 1.5f);
	}

	private IEnumerator completeWuxi180()
	{
		yield return new WaitForSeconds(0.4f);
		swuxiinfo.SetActive(true);
	}

	/// <summary>
	/// Fetches ShareNetWork.porturl and reads a new port from the reply. The reply is split on ':'
	/// and the second part is parsed, so "host:5000" sets the port to 5000. A reply with no colon,
	/// or a second part that is not a number, leaves the port as it was.
	/// </summary>
	private IEnumerator doWWW()
	{
		string url = ShareNetWork.porturl;
		WWW www = new WWW(url);
		// Yielding the WWW object suspends the coroutine until the request finishes.
		yield return www;
		if (www != null && www.text != null && !www.text.Equals(string.Empty))
		{
			string[] parts = www.text.Split(':');
			int newport;
			if (parts.Length > 1 && int.TryParse(parts[1], out newport))
			{
				ShareNetWork.port = newport;
			}
		}
		// Runs whether or not a port was parsed, so the next card tap takes the normal path
		// instead of fetching again.
		ShareNetWork.baotri = 0;
		ShareNetWork.session.setnullTCP();
	}

	public void CallWuXi()
	{
		// A nonzero baotri turns the tap into a port refresh only; the player has to tap again to
		// enter the tour.
		if (ShareNetWork.baotri != 0)
		{
			StartCoroutine(doWWW());
		}
		else if (isw)
		{
			// Tour 7 needs 1000000; a failed check leaves the money dialog open and stays on this
			// screen.
			if (checkmoney(7))
			{
				ShareNetWork.player.tourId = 7;
				// The shared header and footer objects are hidden before the Tournament level load
				// is requested with a fade.
				BottomPublic.SetActive(false);
				TopLogo.SetActive(false);
				sgoogleanalytics.LogEvent("TOUR WOLD", "Call find Player", "Tour", 0L);
				AutoFade.LoadLevel("Tournament", 0.5f, 0.2f, Color.clear);
			}
		}
		else
		{
			// The card is showing info, so this tap turns it back instead of entering the tour.
			iTween.RotateTo(sWuxi, iTween.Hash("x", 0, "y", -90, "time", 1f, "oncomplete", "completeWorld7", "onCompleteTarget", gameObject));
		}
	}

	private void completeWorld7()
	{
		// Restores the front, hides the info and turns the card to zero over 1.5 s. The flag is
		// set true only here, at the end of the flip back.
		swuxicontent.SetActive(true);
		swuxiinfo.SetActive(false);
		Vector3 amount = new Vector3(0f, 0f, 0f);
		iTween.RotateTo(sWuxi, amount, 1.5f);
		isw = true;
	}

	public void CallShangHai()
	{
		if (ShareNetWork.baotri != 0)
		{
			StartCoroutine(doWWW());
		}
		else if (isshanghai)
		{
			// Same three-way handling for tour 1, with a price of 10000.
			if (checkmoney(1))
			{
				ShareNetWork.player.tourId = 1;
				BottomPublic.SetActive(false);
				TopLogo.SetActive(false);
				sgoogleanalytics.LogEvent("TOUR SHANGHAI", "Call find Player", "Tour", 0L);
				AutoFade.LoadLevel("Tournament", 0.5f, 0.2f, Color.clear);
			}
		}
		else
		{
			// Flip-back branch for card 1, finishing in completeWorld1.
			iTween.RotateTo(sShangHai, iTween.Hash("x", 0, "y", -90, "time", 1f, "oncomplete", "completeWorld1", "onCompleteTarget", gameObject));
		}
	}

	private void completeWorld1()
	{
		sShangHaiContent.SetActive(true);
		sShangHaiInfo.SetActive(false);
		Vector3 amount = new Vector3(0f, 0f, 0f);
		iTween.RotateTo(sShangHai, amount, 1.5f);
		isshanghai = true;
	}

	public void CallChiNa()
	{
		if (ShareNetWork.baotri != 0)
		{
			StartCoroutine(doWWW());
		}
		else if (ischina)
		{
			// Tour 2 needs 20000 before its id is stored and the Tournament level loads.
			if (checkmoney(2))
			{
				ShareNetWork.player.tourId = 2;
				BottomPublic.SetActive(false);
				TopLogo.SetActive(false);
				sgoogleanalytics.LogEvent("TOUR CHINA", "Call find Player", "Tour", 0L);
				AutoFade.LoadLevel("Tournament", 0.5f, 0.2f, Color.clear);
			}
		}
		else
		{
			iTween.RotateTo(sChina, iTween.Hash("x", 0, "y", -90, "time", 1f, "oncomplete", "completeWorld2", "onCompleteTarget", gameObject));
		}
	}

	private void completeWorld2()
	{
		schinacontent.SetActive(true);
		schinainfo.SetActive(false);
		Vector3 amount = new Vector3(0f, 0f, 0f);
		iTween.RotateTo(sChina, amount, 1.5f);
		ischina = true;
	}

	public void CallIndia()
	{
		if (ShareNetWork.baotri != 0)
		{
			StartCoroutine(doWWW());
		}
		else if (isindia)
		{
			// Tour 3 needs 40000 before its id is stored and the Tournament level loads.
			if (checkmoney(3))
			{
				ShareNetWork.player.tourId = 3;
				BottomPublic.SetActive(false);
				TopLogo.SetActive(false);
				sgoogleanalytics.LogEvent("TOUR INDIA", "Call find Player", "Tour", 0L);
				AutoFade.LoadLevel("Tournament", 0.5f, 0.2f, Color.clear);
			}
		}
		else
		{
			iTween.RotateTo(sIndia, iTween.Hash("x", 0, "y", -90, "time", 1f, "oncomplete", "completeWorld3", "onCompleteTarget", gameObject));
		}
	}

	private void completeWorld3()
	{
		sindiacontent.SetActive(true);
		sindiainfo.SetActive(false);
		Vector3 amount = new Vector3(0f, 0f, 0f);
		iTween.RotateTo(sIndia, amount, 1.5f);
		isindia = true;
	}

	public void CallGerman()
	{
		if (ShareNetWork.baotri != 0)
		{
			StartCoroutine(doWWW());
		}
		else if (isgerman)
		{
			// Tour 4 needs 60000 before its id is stored and the Tournament level loads.
			if (checkmoney(4))
			{
				ShareNetWork.player.tourId = 4;
				BottomPublic.SetActive(false);
				TopLogo.SetActive(false);
				sgoogleanalytics.LogEvent("TOUR GERMAN", "Call find Player", "Tour", 0L);
				AutoFade.LoadLevel("Tournament", 0.5f, 0.2f, Color.clear);
			}
		}
		else
		{
			iTween.RotateTo(sGerMan, iTween.Hash("x", 0, "y", -90, "time", 1f, "oncomplete", "completeWorld4", "onCompleteTarget", gameObject));
		}
	}

	private void completeWorld4()
	{
		sgermancontent.SetActive(true);
		sgermaninfo.SetActive(false);
		Vector3 amount = new Vector3(0f, 0f, 0f);
		iTween.RotateTo(sGerMan, amount, 1.5f);
		isgerman = true;
	}

	public void CallWesh()
	{
		if (ShareNetWork.baotri != 0)
		{
			StartCoroutine(doWWW());
		}
		else if (iswesh)
		{
			// Tour 6 needs 500000 before its id is stored and the Tournament level loads.
			if (checkmoney(6))
			{
				ShareNetWork.player.tourId = 6;
				BottomPublic.SetActive(false);
				TopLogo.SetActive(false);
				sgoogleanalytics.LogEvent("TOUR WESH", "Call find Player", "Tour", 0L);
				AutoFade.LoadLevel("Tournament", 0.5f, 0.2f, Color.clear);
			}
		}
		else
		{
			iTween.RotateTo(sWelsh, iTween.Hash("x", 0, "y", -90, "time", 1f, "oncomplete", "completeWorld6", "onCompleteTarget", gameObject));
		}
	}

	private void completeWorld6()
	{
		sweshcontent.SetActive(true);
		sweshinfo.SetActive(false);
		Vector3 amount = new Vector3(0f, 0f, 0f);
		iTween.RotateTo(sWelsh, amount, 1.5f);
		iswesh = true;
	}

	public void CallAmerical()
	{
		if (ShareNetWork.baotri != 0)
		{
			StartCoroutine(doWWW());
		}
		else if (isamerican)
		{
			// Tour 5 needs 100000 before its id is stored and the Tournament level loads.
			if (checkmoney(5))
			{
				ShareNetWork.player.tourId = 5;
				BottomPublic.SetActive(false);
				TopLogo.SetActive(false);
				sgoogleanalytics.LogEvent("TOUR ARMERICAL", "Call find Player", "Tour", 0L);
				AutoFade.LoadLevel("Tournament", 0.5f, 0.2f, Color.clear);
			}
		}
		else
		{
			iTween.RotateTo(sAmerica, iTween.Hash("x", 0, "y", -90, "time", 1f, "oncomplete", "completeWorld5", "onCompleteTarget", gameObject));
		}
	}

	private void completeWorld5()
	{
		samericalcontent.SetActive(true);
		samericalinfo.SetActive(false);
		Vector3 amount = new Vector3(0f, 0f, 0f);
		iTween.RotateTo(sAmerica, amount, 1.5f);
		isamerican = true;
	}

	public void CallWorld()
	{
		if (ShareNetWork.baotri != 0)
		{
			StartCoroutine(doWWW());
		}
		else if (isworld)
		{
			// Tour 0 is the cheapest, at 2000; it uses the same handling as the other tours.
			if (checkmoney(0))
			{
				ShareNetWork.player.tourId = 0;
				BottomPublic.SetActive(false);
				TopLogo.SetActive(false);
				sgoogleanalytics.LogEvent("TOUR VIETNAM", "Call find Player", "Tour", 0L);
				AutoFade.LoadLevel("Tournament", 0.5f, 0.2f, Color.clear);
			}
		}
		else
		{
			// Flip-back branch for card 0; unlike xulydongcuainfotour, this call leaves z out of
			// the target rotation.
			iTween.RotateTo(sWorld, iTween.Hash("x", 0, "y", -90, "time", 1f, "oncomplete", "completeWorld0", "onCompleteTarget", gameObject));
		}
	}

	private void completeWorld0()
	{
		// Final step for card 0: the front is restored, the card turns to zero, and isworld is set
		// true so the next tap enters the tour.
		sWorldContent.SetActive(true);
		sWorldInfo.SetActive(false);
		Vector3 amount = new Vector3(0f, 0f, 0f);
		iTween.RotateTo(sWorld, amount, 1.5f);
		isworld = true;
	}
}
