/*
 * Turns a new left press into a click on the front-most collider under the mouse. If that object
 * has an interactable Button, its onClick listeners run. Otherwise an interactable Toggle on it is
 * switched on. Nothing happens until SetActive(true), because the flag starts false.
 */
using UnityEngine;
using UnityEngine.UI;

public class MouseClickDispatcher : MonoBehaviour
{
    bool itsActiveFlag;

    //왼쪽 클릭을 마우스 아래 가장 앞 collider의 버튼/토글로 전달
    void Update()
    {
        if (itsActiveFlag && Input.GetMouseButtonDown(0))
        {
            Collider2D theHit = Physics2D.OverlapPoint(Input.mousePosition);
            if (theHit)
            {
                Button theButton = theHit.GetComponent<Button>();
                Toggle theToggle = theHit.GetComponent<Toggle>();

                if (theButton && theButton.interactable)
                {
                    theButton.onClick.Invoke();
                }
                else if (theToggle && theToggle.interactable)
                {
                    theToggle.isOn = true;
                }
            }
        }
    }

    public void SetActive(bool theValue)
    {
        itsActiveFlag = theValue;
    }
}
