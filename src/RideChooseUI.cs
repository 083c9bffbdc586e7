/*
 * Ride selection panel whose close action sends the cameraBackFromRider message to the scene
 * object named Start; its other button handlers currently do nothing.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UT;
using Data;
using LT.Tools;
public class RideChooseUI : MonoBehaviour
{
    public const string Name = "RideChoosePanel";
 
    public GameObject buyBtn;
    public int rideID;

    void OnEnable()
    {
      
    }

    public void OnClose()
    {
        // GameObject.Find returns null when no active object is named Start, and this call then
        // throws.
        GameObject.Find("Start").SendMessage("cameraBackFromRider");
    }

    
    public void PreBtnClick()
    {
       
    }

   

    public void NextBtnClick()
    {
       
    }

  

    public void OnBuyClick()
    {
     
   
    }

    public void CallRideClick()
    {
       
        
    }
    void Rfresh()
    {

    }
    

}
