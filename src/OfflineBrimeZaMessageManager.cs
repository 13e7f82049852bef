/*
 * Drives two sets of ball marker objects: six slot objects (ballmenumes1 to ballmenumes6) and one
 * object per ball id from 1 to 15 with no id 8 (ballmes1 to ballmes15). OnEnable records each
 * slot's world position into posvec1 to posvec6 and then hides every slot and ball object. After
 * that, setBallPos moves a ball object onto one of those recorded slots, and the visibility
 * methods switch single objects on or off. Any code can call the static setrestart, and the next
 * Update hides everything again through reStart. Each dispatcher compares its id against fixed
 * values, so an id outside its range, or 8, does nothing.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;

public class OfflineBrimeZaMessageManager : MonoBehaviour {
    public GameObject ballmenumes1;
    public GameObject ballmenumes2;
    public GameObject ballmenumes3;
    public GameObject ballmenumes4;
    public GameObject ballmenumes5;
    public GameObject ballmenumes6;
    public GameObject ballmes1;
    public GameObject ballmes2;
    public GameObject ballmes3;
    public GameObject ballmes4;
    public GameObject ballmes5;
    public GameObject ballmes6;
    public GameObject ballmes7;
    public GameObject ballmes9;
    public GameObject ballmes10;
    public GameObject ballmes11;
    public GameObject ballmes12;
    public GameObject ballmes13;
    public GameObject ballmes14;
    public GameObject ballmes15;
    public Vector3 posvec1;
    public Vector3 posvec2;
    public Vector3 posvec3;
    public Vector3 posvec4;
    public Vector3 posvec5;
    public Vector3 posvec6;
    public Vector3 hidepos = new Vector3(10f, 10f, 10f);
    /// <summary>
    /// Filled only by setoldball. Arrays are reference types, so the caller's array is shared
    /// rather than copied.
    /// </summary>
    public int[] pottedball;
    public int maxpottedball;
    /// <summary>
    /// Static, so one flag is shared by every instance. setrestart sets it, reStart and OnEnable
    /// clear it, and Update polls it once per frame.
    /// </summary>
    public static bool isrestart;

    /// <summary>
    /// Slot positions are captured only here, so moving a slot object afterwards does not change
    /// where setPos places balls until the component is enabled again.
    /// </summary>
    void OnEnable()
    {
        posvec1 = ballmenumes1.transform.position;
        posvec2 = ballmenumes2.transform.position;
        posvec3 = ballmenumes3.transform.position;
        posvec4 = ballmenumes4.transform.position;
        posvec5 = ballmenumes5.transform.position;
        posvec6 = ballmenumes6.transform.position;
        // Slots are numbered 1 to 6, hence i + 1.
        for (int i = 0; i < 6; i++)
        {
            setBallMenuInvisible(i + 1);
        }
        for (int i = 1; i <= 15; i++)
        {
            // Id 8 has no ball object, and setInvisible has no branch for 8 either.
            if (i == 8) { continue; }
            setInvisible(i);
        }
        isrestart = false;
    }
    /// <summary>
    /// Static so that code without a reference to this component can ask for a reset. The hiding
    /// happens on the next Update, not during this call.
    /// </summary>
    public static void setrestart()
    {
        isrestart = true;
    }
    /// <summary>
    /// Does the same hiding as OnEnable but leaves posvec1 to posvec6 as they were.
    /// </summary>
    private void reStart()
    {
        for (int i = 0; i < 6; i++)
        {
            setBallMenuInvisible(i + 1);
        }
        for (int i = 1; i <= 15; i++)
        {
            if (i == 8) { continue; }
            setInvisible(i);
        }
        isrestart = false;
    }
    void Update() {
        if (isrestart)
        {
            reStart();
        }
    }
    /// <summary>
    /// Stores the caller's array and count as given; mpb is not checked against the array length.
    /// </summary>
    public void setoldball(int[] ob,int mpb)
    {
        pottedball = ob;
        maxpottedball = mpb;
    }
    /// <summary>
    /// Copies one of the six captured slot positions onto the given object. For i outside 1 to 6
    /// the object stays where it is, and ball is only dereferenced when i is 1 to 6.
    /// </summary>
    public void setPos(GameObject ball,int i)
    {
        if (i == 1)
        {
            ball.transform.position = posvec1;
        }
        if (i == 2)
        {
            ball.transform.position = posvec2;
        }
        if (i == 3)
        {
            ball.transform.position = posvec3;
        }
        if (i == 4)
        {
             ball.transform.position = posvec4;
        }
        if (i == 5)
        {
             ball.transform.position = posvec5;
        }
        if (i == 6)
        {
             ball.transform.position = posvec6;
        }
    }
    /// <summary>
    /// Maps a ball id to its object and hands it to setPos. For example, setBallPos(11, 3) puts
    /// ballmes11 at posvec3. Ids 0, 8 and anything above 15 are ignored.
    /// </summary>
    public void setBallPos(int ballid,int i)
    {
        if (ballid == 1)
        {
            setPos(ballmes1, i);
        }
        if (ballid == 2)
        {
            setPos(ballmes2, i);
        }
        if (ballid == 3)
        {
            setPos(ballmes3, i);
        }
        if (ballid == 4)
        {
            setPos(ballmes4, i);
        }
        if (ballid == 5)
        {
            setPos(ballmes5, i);
        }
        if (ballid == 6)
        {
            setPos(ballmes6, i);
        }
        if (ballid == 7)
        {
            setPos(ballmes7, i);
        }
        if (ballid == 9)
        {
            setPos(ballmes9, i);
        }
        if (ballid == 10)
        {
            setPos(ballmes10, i);
        }
        if (ballid == 11)
        {
            setPos(ballmes11, i);
        }
        if (ballid == 12)
        {
            setPos(ballmes12, i);
        }
        if (ballid == 13)
        {
            setPos(ballmes13, i);
        }
        if (ballid == 14)
        {
            setPos(ballmes14, i);
        }
        if (ballid == 15)
        {
            setPos(ballmes15, i);
        }
    }
    /// <summary>
    /// Activates slot object i for i from 1 to 6; any other value is ignored.
    /// </summary>
    public void setBallMenuVisible(int i)
    {
        if (i == 1)
        {
            ballmenumes1.SetActive(true);
        }
        if (i == 2)
        {
            ballmenumes2.SetActive(true);
        }
        if (i == 3)
        {
            ballmenumes3.SetActive(true);
        }
        if (i == 4)
        {
            ballmenumes4.SetActive(true);
        }
        if (i == 5)
        {
            ballmenumes5.SetActive(true);
        }
        if (i == 6)
        {
            ballmenumes6.SetActive(true);
        }
    }
    /// <summary>
    /// Deactivates slot object i. OnEnable and reStart call it for every slot from 1 to 6.
    /// </summary>
    public void setBallMenuInvisible(int i)
    {
        if (i == 1)
        {
            ballmenumes1.SetActive(false);
        }
        if (i == 2)
        {
            ballmenumes2.SetActive(false);
        }
        if (i == 3)
        {
            ballmenumes3.SetActive(false);
        }
        if (i == 4)
        {
            ballmenumes4.SetActive(false);
        }
        if (i == 5)
        {
            ballmenumes5.SetActive(false);
        }
        if (i == 6)
        {
            ballmenumes6.SetActive(false);
        }
    }
    /// <summary>
    /// Activates the object for ball id i. Id 8 and ids outside 1 to 15 have no branch and do
    /// nothing.
    /// </summary>
    public void setVisible(int i)
    {
        if (i == 1)
        {
            ballmes1.SetActive(true);
        }
        if (i == 2)
        {
            ballmes2.SetActive(true);
        }
        if (i == 3)
        {
            ballmes3.SetActive(true);
        }
        if (i == 4)
        {
            ballmes4.SetActive(true);
        }
        if (i == 5)
        {
            ballmes5.SetActive(true);
        }
        if (i == 6)
        {
            ballmes6.SetActive(true);
        }
        if (i == 7)
        {
            ballmes7.SetActive(true);
        }
        if (i == 9)
        {
            ballmes9.SetActive(true);
        }
        if (i == 10)
        {
            ballmes10.SetActive(true);
        }
        if (i == 11)
        {
            ballmes11.SetActive(true);
        }
        if (i == 12)
        {
            ballmes12.SetActive(true);
        }
        if (i == 13)
        {
            ballmes13.SetActive(true);
        }
        if (i == 14)
        {
            ballmes14.SetActive(true);
        }
        if (i == 15)
        {
            ballmes15.SetActive(true);
        }
    }
    /// <summary>
    /// Counterpart of setVisible that deactivates the object, with the same id rules.
    /// </summary>
    public void setInvisible(int i)
    {
        if (i == 1)
        {
            ballmes1.SetActive(false);
        }
        if (i == 2)
        {
            ballmes2.SetActive(false);
        }
        if (i == 3)
        {
            ballmes3.SetActive(false);
        }
        if (i == 4)
        {
            ballmes4.SetActive(false);
        }
        if (i == 5)
        {
            ballmes5.SetActive(false);
        }
        if (i == 6)
        {
            ballmes6.SetActive(false);
        }
        if (i == 7)
        {
            ballmes7.SetActive(false);
        }
        if (i == 9)
        {
            ballmes9.SetActive(false);
        }
        if (i == 10)
        {
            ballmes10.SetActive(false);
        }
        if (i == 11)
        {
            ballmes11.SetActive(false);
        }
        if (i == 12)
        {
            ballmes12.SetActive(false);
        }
        if (i == 13)
        {
            ballmes13.SetActive(false);
        }
        if (i == 14)
        {
            ballmes14.SetActive(false);
        }
        if (i == 15)
        {
            ballmes15.SetActive(false);
        }
    }
}
