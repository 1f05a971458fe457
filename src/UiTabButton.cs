/*
 * Makes a row of buttons act as tabs. Awake wires each button to SelectTab with its own index and
 * then selects tab 0. SelectTab leaves only the selected tab non-interactable and passes its index
 * to the delegate set by SetDelegate. If SetDelegate is called after Awake, that first selection
 * of tab 0 is not reported.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class UiTabButton : MonoBehaviour
{
    [SerializeField]
    private Button[] itsTabButton = new Button[4];

    private Action<int> itsTabSignal;

    void Awake()
    {
        for (int i = 0; i < itsTabButton.Length; i++)
        {
            int theTab = i;
            itsTabButton[i].onClick.AddListener(() => { SelectTab(theTab); });
        }
        SelectTab(0);
    }

    //선택된 탭은 클릭 불가, 나머지는 클릭 가능
    void SelectTab(int theTab)
    {
        for (int i = 0; i < itsTabButton.Length; i++)
        {
            itsTabButton[i].interactable = (i != theTab);
        }

        if (itsTabSignal != null)
        {
            itsTabSignal(theTab);
        }
    }

    public void SetDelegate(Action<int> theTabSignal)
    {
        itsTabSignal = theTabSignal;
    }
}
