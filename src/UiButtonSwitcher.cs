using UnityEngine;
using UnityEngine.UI;


public class UiButtonSwitcher : MonoBehaviour
{
    //버튼 클릭 가능 여부 설정
    public void SetInteractable(bool theValue)
    {
        GetComponent<Button>().interactable = theValue;
    }
}
