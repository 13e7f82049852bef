/*
 * Drives the ball menus for two players. Fifteen menu objects, with two for the 8 ball, are shown
 * or hidden with SetActive and placed by copying the position of one of fifteen fixed shadow
 * slots. setrightpos puts the solid group (1–7) or the striped group (9–15) on a player's side:
 * slots 1–7 for player 1, and slots 15 down to 9 for player 2. setballpos later hides menus from
 * that group. Any code can request a restart through the static setrestart flag, and Update then
 * hides every menu again.
 */
using UnityEngine;

//This class controls the visibles ball menus, and the firsts ball menus 
public class OfflineLowAIBallMenuManager : MonoBehaviour {

  //each players has 15 ball menus. 9 ball menus for a player are empty.
  //ii: BallMenu'i' is where an rainbow ball menu m stands for each player. We indicate by playerball where is the m ball menu.
  //i: BallMenushadow'i' is an empty ball menu to interchange it's position with ii 
  public GameObject BallMenuShadow1;
  public GameObject BallMenuShadow2;
  public GameObject BallMenuShadow3;
  public GameObject BallMenuShadow4;
  public GameObject BallMenuShadow5;
  public GameObject BallMenuShadow6;
  public GameObject BallMenuShadow7;
  public GameObject BallMenuShadow8;
  public GameObject BallMenuShadow9;
  public GameObject BallMenuShadow10;
  public GameObject BallMenuShadow11;
  public GameObject BallMenuShadow12;
  public GameObject BallMenuShadow13;
  public GameObject BallMenuShadow14;
  public GameObject BallMenuShadow15;

  //solid ball menu
  public GameObject BallMenu1;
  public GameObject BallMenu2;
  public GameObject BallMenu3;
  public GameObject BallMenu4;
  public GameObject BallMenu5;
  public GameObject BallMenu6;
  public GameObject BallMenu7;

  /// <summary>
  /// Two separate 8-ball menus, placed at slot 1 or slot 15 by setVisibleFirstBallMenu8 and
  /// setVisibleSecondBallMenu8.
  /// </summary>
  public GameObject BallMenu81;
  public GameObject BallMenu82;

  public GameObject BallMenu9;
  public GameObject BallMenu10;
  public GameObject BallMenu11;
  public GameObject BallMenu12;
  public GameObject BallMenu13;
  public GameObject BallMenu14;
  public GameObject BallMenu15;

  //position where an empty ball in the menu hide (can't be seen in the screen)
  public Vector3 hidepos=new Vector3(10.0f,10.0f,10.0f);
  
  /// <summary>
  /// Written by setrightpos and read by setballpos to choose which group to hide. player2ball takes
  /// bl when pl is 1, and player1ball takes it when pl is 2.
  /// </summary>
  public bool player1ball=false, player2ball=false;

  /// <summary>
  /// Static, so setrestart works without a reference to this component. It stays true until the
  /// next Update calls reStart.
  /// </summary>
  public static bool isrestart;

  // Use this for initialization
  void Start () {
    // Every menu starts hidden. Menu 8 is handled separately because it has two objects.
    isrestart=false;
    for(int i=1;i<16;i++)
    {
      if(i!=8)
        setInvisibleBallMenu(i);
    }
    setInvisibleBallMenu8();
  }

  public static void setrestart()
  {
    isrestart=true;
  }

  /// <summary>
  /// Same hiding as Start, plus clearing the flag, so Update does not repeat it on every frame.
  /// </summary>
  public void reStart()
  {
    isrestart=false;
    for(int i=1;i<16;i++)
    {
      if(i!=8)
        setInvisibleBallMenu(i);
    }

    setInvisibleBallMenu8();
  }
  
  // Update is called once per frame
  void Update () {
    if(isrestart==true)
      reStart();
  }
  
  public void setVisibleFirstBallMenu8(bool bl)
  {
    // Activates the menu and places it at slot 1 when bl is true, or at slot 15 otherwise. It
    // stays visible until setInvisibleBallMenu8 or a restart.
    BallMenu81.SetActive(true);
    if(bl==true)
      BallMenu81.transform.position=BallMenuShadow1.transform.position;
    else
      BallMenu81.transform.position=BallMenuShadow15.transform.position;
  }
  
  public void setVisibleSecondBallMenu8(bool bl)
  {
    BallMenu82.SetActive(true);
    if(bl==true)
      BallMenu82.transform.position=BallMenuShadow1.transform.position;
    else
      BallMenu82.transform.position=BallMenuShadow15.transform.position;
  }
  
  public void setInvisibleBallMenu8()
  {
    BallMenu81.SetActive(false);
    BallMenu82.SetActive(false);
  }
  
  public void setInvisibleBallMenu(int i)
  {
    // An index of 8, 0 or above 15 matches no branch and does nothing.
    if(i==1)
      BallMenu1.SetActive(false);
    if(i==2)
      BallMenu2.SetActive(false);
    if(i==3)
      BallMenu3.SetActive(false);
    if(i==4)
      BallMenu4.SetActive(false);
    if(i==5)
      BallMenu5.SetActive(false);
    if(i==6)
      BallMenu6.SetActive(false);
    if(i==7)
      BallMenu7.SetActive(false);
    
    if(i==9)
      BallMenu9.SetActive(false);
    if(i==10)
      BallMenu10.SetActive(false);
    if(i==11)
      BallMenu11.SetActive(false);
    if(i==12)
      BallMenu12.SetActive(false);
    if(i==13)
      BallMenu13.SetActive(false);
    if(i==14)
      BallMenu14.SetActive(false);
    if(i==15)
      BallMenu15.SetActive(false);
  }
  
  public void setVisibleBallMenu(int i)
  {
    if(i==1)
      BallMenu1.SetActive(true);
    if(i==2)
      BallMenu2.SetActive(true);
    if(i==3)
      BallMenu3.SetActive(true);
    if(i==4)
      BallMenu4.SetActive(true);
    if(i==5)
      BallMenu5.SetActive(true);
    if(i==6)
      BallMenu6.SetActive(true);
    if(i==7)
      BallMenu7.SetActive(true);
    
    if(i==9)
      BallMenu9.SetActive(true);
    if(i==10)
      BallMenu10.SetActive(true);
    if(i==11)
      BallMenu11.SetActive(true);
    if(i==12)
      BallMenu12.SetActive(true);
    if(i==13)
      BallMenu13.SetActive(true);
    if(i==14)
      BallMenu14.SetActive(true);
    if(i==15)
      BallMenu15.SetActive(true);
  }
  
  public void setVisiblaAll()
  {
    // Shows all the single menus but leaves both 8-ball menus as they are.
    for(int i=1;i<16;i++)
    {
      if(i!=8)
        setVisibleBallMenu(i);
    }
  }
  
  /// <summary>
  /// For player 1, bl true moves the solids (1–7) into slots 1–7 in order, and false moves the
  /// stripes (9–15). Player 2 uses the slots in reverse, so ball 1 or 9 sits at slot 15 and ball 7
  /// or 15 at slot 9. The group not chosen keeps its position.
  /// </summary>
  public void setrightpos(bool bl, int pl)
  {
    //primer jugador
    if(pl==1 && bl==true)
    {
      player2ball=true;
      BallMenu1.transform.position=BallMenuShadow1.transform.position;
      BallMenu2.transform.position=BallMenuShadow2.transform.position;
      BallMenu3.transform.position=BallMenuShadow3.transform.position;
      BallMenu4.transform.position=BallMenuShadow4.transform.position;
      BallMenu5.transform.position=BallMenuShadow5.transform.position;
      BallMenu6.transform.position=BallMenuShadow6.transform.position;
      BallMenu7.transform.position=BallMenuShadow7.transform.position;
    }
    if(pl==1 && bl==false)
    {
      player2ball=false;
      BallMenu9.transform.position=BallMenuShadow1.transform.position;
      BallMenu10.transform.position=BallMenuShadow2.transform.position;
      BallMenu11.transform.position=BallMenuShadow3.transform.position;
      BallMenu12.transform.position=BallMenuShadow4.transform.position;
      BallMenu13.transform.position=BallMenuShadow5.transform.position;
      BallMenu14.transform.position=BallMenuShadow6.transform.position;
      BallMenu15.transform.position=BallMenuShadow7.transform.position;
    }
    
    //segundo jugador
    if(pl==2 && bl==true)
    {
      player1ball=true;
      BallMenu1.transform.position=BallMenuShadow15.transform.position;
      BallMenu2.transform.position=BallMenuShadow14.transform.position;
      BallMenu3.transform.position=BallMenuShadow13.transform.position;
      BallMenu4.transform.position=BallMenuShadow12.transform.position;
      BallMenu5.transform.position=BallMenuShadow11.transform.position;
      BallMenu6.transform.position=BallMenuShadow10.transform.position;
      BallMenu7.transform.position=BallMenuShadow9.transform.position;
    }
    if(pl==2 && bl==false)
    {
      player1ball=false;
      BallMenu9.transform.position=BallMenuShadow15.transform.position;
      BallMenu10.transform.position=BallMenuShadow14.transform.position;
      BallMenu11.transform.position=BallMenuShadow13.transform.position;
      BallMenu12.transform.position=BallMenuShadow12.transform.position;
      BallMenu13.transform.position=BallMenuShadow11.transform.position;
      BallMenu14.transform.position=BallMenuShadow10.transform.position;
      BallMenu15.transform.position=BallMenuShadow9.transform.position;
    }
  }
  
  //this is the function without showing two cues.
  //if a player is solid, names '1' is for solid.
  //if a player is stripped, names '1' is for stripped. Because the ballmenu are shown from closest to furthest. '1' is the nearest always.
  public void setballpos(bool[] ballcol, int pl)
  {
    // ballcol needs at least 7 entries. If entry i is false, menu i+1 is hidden in the solid group
    // or menu i+9 in the striped group; for stripes, ballcol[2] false hides BallMenu11. True
    // entries are never shown again here.
    if(pl==1)
    {
      // Player 1's group comes from player1ball, which only setrightpos with pl 2 writes. Player 2
      // reads player2ball, which is written with pl 1.
      if(player1ball==true)
      {
        for(int i=0;i<7;i++)
        {
          if(ballcol[i]==false)
            setInvisibleBallMenu(i+1);
        }
      }
      else
      {
        for(int i=0;i<7;i++)
        {
          if(ballcol[i]==false)
            setInvisibleBallMenu(i+9);
        } 
      }
    }
    else
    {
      if(player2ball==true)
      {
        for(int i=0;i<7;i++)
        {
          if(ballcol[i]==false)
            setInvisibleBallMenu(i+1);
        }
      }
      else
      {
        for(int i=0;i<7;i++)
        {
          if(ballcol[i]==false)
            setInvisibleBallMenu(i+9);
        } 
      }
    }
  }
}
