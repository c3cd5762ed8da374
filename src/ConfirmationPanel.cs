/*
 * Purchase confirmation popup. InitPopUp hides every button, then value 1 shows a purchase
 * question with the first button, and any other value shows a not-enough-cash message. YesBtn
 * passes the purchase to UIController and closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;
public class ConfirmationPanel : MonoBehaviour
{

    public Text MSG;
    public GameObject[] PopUpBtns;

    public UIController uiController;
    void Start()
    {
    }
    public void InitPopUp(int value)
    {
        for (int i = 0; i < PopUpBtns.Length; i++)
        {
            PopUpBtns[i].SetActive(false);
        }

        if (value == 1)
        {
            MSG.text = "Do you want to purchase this ?";
            // For value 1, PopUpBtns needs at least one element.
            PopUpBtns[0].SetActive(true);
        }
        else
        {
            MSG.text = "Not Enough Cash! Play mission to earn cash";
        }
    }

    void Update()
    {

    }

    public void YesBtn()
    {
        uiController.SuccessPurchasedProducts();
        gameObject.SetActive(false);

    }
    public void NoBtn()
    {
        gameObject.SetActive(false);
    }

}
