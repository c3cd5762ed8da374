/*
 * Runs the main menu. It switches panels by string keys sent from buttons, glides the camera to
 * one of the vehiclePosList anchors, and shows vehicle prices and handles purchases and store
 * callbacks. camPosCounter is shared state: Update moves the camera toward that anchor every
 * frame, while the arrow, garage, back and vehicle buttons rewrite it. productNo carries the
 * pending vehicle from VehiclePurchased to SuccessPurchasedProducts. Purchase state is read
 * through Constant and written as PlayerPrefs keys "Vehicle_n" set to 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIController : BaseUI {

    public GameObject exitPanel;
    public GameObject settingsPanel;
    public GameObject levelSelectionPanel;
    public GameObject garagePanel;
    public GameObject mainMenuPanel;

    public Text title;
    public Text[] priceList;

    public Transform[] vehiclePosList;
    public Transform mainCam;

    public Text TotalCash;
    public float CamSpeed = 0.1f;

    /// <summary>
    /// producPrice[i] and priceList[i] both describe vehicle i+2, so index 0 is vehicle 2.
    /// </summary>
    public int[] producPrice;
    /// <summary>
    /// Index into vehiclePosList; "back" sets 0, and the arrows cycle through 1–4.
    /// </summary>
    private int camPosCounter = 0;
    private int productNo;
    /// <summary>
    /// Being static, it keeps its value across scene loads; MoveToLevelSelection reads it once at
    /// Start and clears it.
    /// </summary>
    public static bool moveToLevelSelection = false;

    public GameObject PurchasingPOPUP;

    // Use this for initialization
    void Start ()
    {
       
         // Runs before UpdateUI, which reads each vehicle's purchase state through Constant.
         Constant.InitVehicle();

        if (AdsManager.Instance != null)
        {
            AdsManager.Instance.Show_AdmobBanner();
            // Store purchases reported by the ads manager are handled in
            // AdsManager_Instance_OnPurchaseSucceedCallBack.
            AdsManager.Instance.OnPurchaseSucceedCallBack += AdsManager_Instance_OnPurchaseSucceedCallBack;
        }

        if (SoundController.instance_ != null)
        {
            SoundController.instance_.MenuMusicPlay();
        }

        MoveToLevelSelection();
        UpdateUI();
    }


    public void UpdateUI()
    {
        // priceList must be at least as long as producPrice. Example: i = 0 checks vehicle 2 and
        // shows its price if unowned, or a blank if owned.
        for (int i = 0; i < producPrice.Length; i++)
        {
            int index = i + 2;
            print("index = " + index);

            print("Constant.CheckVehiclePurchased  = " + Constant.CheckVehiclePurchased(index));

            if (!Constant.CheckVehiclePurchased(index))
                priceList[i].text = producPrice[i].ToString();
            else
                priceList[i].text = string.Empty;
        }
        TotalCash.text = "TotalCash " + Constant.GetTotalCash().ToString();
    }


    void MoveToLevelSelection()
    {
        if (moveToLevelSelection == true)
        {
            levelSelectionPanel.SetActive(true);
            // SendMessage calls InitLevelsUI on the panel without requiring a receiver, so the
            // lock state is refreshed.
            levelSelectionPanel.SendMessage("InitLevelsUI", SendMessageOptions.DontRequireReceiver);
            moveToLevelSelection = false;
        }
    }

    private void Update()
    {
        // Moves a fixed fraction per frame, not per second. With CamSpeed 0.1 the camera closes
        // 10% of the remaining gap each frame, so the glide speed depends on frame rate and the
        // target is approached gradually.
        mainCam.position = Vector3.Lerp(mainCam.position, vehiclePosList[camPosCounter].position, CamSpeed);
        mainCam.rotation = Quaternion.Lerp(mainCam.rotation, vehiclePosList[camPosCounter].rotation, CamSpeed);
    }

    public void ArrowBtnClicked(string arrowName)
    {
        // Any string other than "left" (case-insensitive) counts as right. Left from 1 wraps to 4
        // and right from 4 wraps to 1. From 0, left gives 4 and right gives 1.
        if (arrowName.ToLower() == "left")
        {
            if (camPosCounter > 1)
                camPosCounter--;
            else
                camPosCounter = 4;
        }
        else
        {
            if (camPosCounter < 4)
                camPosCounter++;
            else
                camPosCounter = 1;
        }
    }
    public void VehiclePurchased(int vehicleNum)
    {
        print("vehicle no = " + vehicleNum);

        if (SoundController.instance_ != null)
        {
            SoundController.instance_.ButtonClickPlay();
        }

        // An owned vehicle is just selected. An unowned one opens the confirmation popup in mode 1
        // if cash covers the price, else mode 0. Example: vehicle 3 checks producPrice[1], and
        // cash exactly equal to the price counts as enough.
        if (Constant.CheckVehiclePurchased(vehicleNum))
            Constant.SelectedVehicle = vehicleNum;
        else
        {
            if (!Constant.CheckVehiclePurchased(vehicleNum))
            {
                productNo = vehicleNum - 2;

                print("producPrice = "+producPrice[productNo]);
                if (producPrice[productNo] <= Constant.GetTotalCash())
                {
                    PurchasingPOPUP.SetActive(true);
                    PurchasingPOPUP.GetComponent<ConfirmationPanel>().InitPopUp(1);

                }

                else
                {
                    PurchasingPOPUP.SetActive(true);
                    PurchasingPOPUP.GetComponent<ConfirmationPanel>().InitPopUp(0);
                }

            }
        }

        // Runs on every path, so the camera always moves to the anchor whose index equals the
        // vehicle number.
        camPosCounter = vehicleNum;

    }

    public void BtnClicked(string val)
    {
        StartCoroutine(BtnPressed(val));
    }


    public void MissionBtnClicked(int missionNo)
    {
        if (SoundController.instance_ != null)
        {
            SoundController.instance_.ButtonClickPlay();
        }

        Constant.SelectedMission = missionNo;
        levelSelectionPanel.SetActive(true);
        levelSelectionPanel.SendMessage("InitLevelsUI", SendMessageOptions.DontRequireReceiver);

    }

    /// <summary>
    /// Uses the productNo left by the latest VehiclePurchased. Example: productNo 1 deducts
    /// producPrice[1], blanks priceList[1] and writes key Vehicle_3. After this method, productNo
    /// holds the vehicle number, not the price index.
    /// </summary>
    public void SuccessPurchasedProducts()
    {
        print("vehicle no " + productNo);
        Constant.ConsumeCash(producPrice[productNo]);
        priceList[productNo].text = string.Empty;
        productNo = productNo + 2;
        print("vehicle no purchase " + productNo);
        PlayerPrefs.SetInt("Vehicle_" + productNo, 0);
        TotalCash.text = "TotalCash " + Constant.GetTotalCash().ToString() + " $";
    }

    /// <summary>
    /// Sets obj active or inactive after timeToPerform seconds; closing panels uses 0.5 s here.
    /// </summary>
    IEnumerator Delay( GameObject obj,bool activeStatus, float timeToPerform)
    {
        yield return new WaitForSeconds(timeToPerform);
        obj.SetActive(activeStatus);
        StopCoroutine("Delay");
    }


    IEnumerator BtnPressed(string val)
    {
        if (SoundController.instance_ != null)
        {
            SoundController.instance_.ButtonClickPlay();
        }

        // The chosen action runs about 0.01 s after the click sound starts.
        yield return new WaitForSeconds(0.01f);

        // Keys come from button events, and a key not listed does nothing. "back" closes level
        // selection and returns the camera to anchor 0. "garage" sends it to anchor 1.
        switch (val)
        {
            case "back":
                {
                    print("missions btn clicked");
                    title.text = "MainMenu";
                    levelSelectionPanel.SetActive(false);
                    camPosCounter = 0;
                    break;
                }

            case "missions":
                {
                    print("missions btn clicked");
                    title.text = "Missions";
                    break;
                }

            case "garage":
                {
                    print("garage btn clicked");
                    title.text = "Garage";
                    camPosCounter = 1;
                    break;
                }

            case "settings":
                {
                    print("settings btn clicked");
                    StartCoroutine(Delay(settingsPanel, true,0));
                    break;
                }

            case "close":
                {
                    print("close btn clicked");
                    StartCoroutine(Delay(settingsPanel, false,0.5f));

                    if (AdsManager.Instance != null)
                    {
                        AdsManager.Instance.OnExitScreen();
                    }

                    break;
                }


            case "removeads":
                {
                    print("remove ads btn clicked");
                    if (AdsManager.Instance != null)
                    {
                        AdsManager.Instance.BuyProduct(Constant.SKU_Remove_ads);
                    }

                    break;
                }

            case "exit":
                {
                    print("exit btn clicked");
                    StartCoroutine(Delay(exitPanel, true, 0));

                    if (AdsManager.Instance != null)
                    {
                        AdsManager.Instance.OnExitScreen();
                    }


                    break;
                }

            case "no":
                {
                    print("no btn clicked");
                    StartCoroutine(Delay(exitPanel, false, 0.5f));
                    break;
                }

            case "yes":
                {
                    print("yes btn clicked");

                    Application.Quit();
                    break;
                }

            case "privacypolicy":
                {
                    print("yes btn clicked");
                    Application.OpenURL("https://files.example/privacy-policy.pdf");
                    break;
                }
        }

        this.StopCoroutine("BtnPressed");
    }


    /// <summary>
    /// Matches SKUs by literal strings. "special_offer" grants ad removal and vehicles 2–4. Each
    /// "pd_n" grants vehicle n+1, selects it and blanks priceList[n-1].
    /// </summary>
    private void AdsManager_Instance_OnPurchaseSucceedCallBack(string sku)
    {
        if (sku == "remove_ads")
        {
            PlayerPrefs.SetString("remove_ads", "true");
        }
        if (sku == "special_offer")
        {
            PlayerPrefs.SetString("remove_ads", "true");
            PlayerPrefs.SetInt("Vehicle_2", 0);
            PlayerPrefs.SetInt("Vehicle_3", 0);
            PlayerPrefs.SetInt("Vehicle_4", 0);
        }
        if (sku == "pd_1")
        {
            PlayerPrefs.SetInt("Vehicle_2", 0);
            Constant.SelectedVehicle = 2;
            priceList[0].text = string.Empty;
            print("purchase success call backs "+Constant.CheckVehiclePurchased(2));
        }

        if (sku == "pd_2")
        {
            PlayerPrefs.SetInt("Vehicle_3", 0);
            Constant.SelectedVehicle = 3;
            priceList[1].text = string.Empty;
        }

        if (sku == "pd_3")
        {
            PlayerPrefs.SetInt("Vehicle_4", 0);
            Constant.SelectedVehicle = 4;
            priceList[2].text = string.Empty;
        }

    }

    public void RateUs()
    {
            print("rate_us btn clicked");
            // Builds the store page link from the app's own identifier.
            Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);

    }

    public void Removeads()
    {
        print("remove ads btn clicked");
        if (AdsManager.Instance != null)
        {
            AdsManager.Instance.BuyProduct(Constant.SKU_Remove_ads);
        }
    }
   
}
