/*
 * Keeps one static map from tutorial key to step number to TeachingItem, shared by every subclass.
 * Items register in Awake and try to start in Start. Only step 1 can start on its own, and each
 * finished step shows the next number. A missing next step marks the key as done in PlayerData.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeachingControl : MonoBehaviour {

    // UI  Step obj
    protected static Dictionary<string, Dictionary<int, TeachingItem>> m_TeachingStepMap = new Dictionary<string, Dictionary<int, TeachingItem>>();

    protected void OnRegTeachingStepMap(string inkey, int inStep, TeachingItem inTeachingItem)
    {
        if (m_TeachingStepMap.ContainsKey(inkey) == true)
        {
            if (m_TeachingStepMap[inkey].ContainsKey(inStep) == true)
            {
                Debug.LogError("TeachingControl inkey :" + inkey + "  inStep :" + inStep + "  error");
                // A duplicate key and step logs an error, and the later item replaces the earlier
                // one.
                m_TeachingStepMap[inkey][inStep] = inTeachingItem;
            }
            else
            {
                m_TeachingStepMap[inkey].Add(inStep, inTeachingItem);
            }
        }
        else
        {
            m_TeachingStepMap.Add(inkey, new Dictionary<int, TeachingItem>() { { inStep, inTeachingItem } });
        }
    }

    //啟動教學劇本
    protected void OnCheckStartStep(string inkey, int inStep)
    {
        //開啟教學
        if (inStep != 1)    //只有刪除step為1時，啟動下一個Step物件
        {
            return;
        }

        // Indexes the key directly, so the key must already be registered. Step 1 is shown only
        // when the PlayerData check for this key passes.
        if (PlayerData.s_PlayerData.OnCheckTeachingStep(inkey) && m_TeachingStepMap[inkey].ContainsKey(inStep))
        {
            m_TeachingStepMap[inkey][inStep].OnShowUI();
        }

    }

    //由下個Step觸發此行為
    protected void OnCheckNextStep(string inkey, int inStep)
    {
        // Steps must be consecutive: with steps 1, 2 and 3 registered, finishing 3 looks for 4,
        // finds none and ends the tutorial.
        int tmp_next = inStep + 1;

        if (m_TeachingStepMap[inkey].ContainsKey(tmp_next))
        {
            m_TeachingStepMap[inkey][tmp_next].OnShowUI();
        }
        else
        {
            //TeachingStep End
            PlayerData.s_PlayerData.OnSetTeachingStep(inkey);
        }
    }

    protected void OnDeleteItem(string inkey, int inStep)
    {
        if (m_TeachingStepMap[inkey].ContainsKey(inStep))
        {
            m_TeachingStepMap[inkey].Remove(inStep);
        }

        if (m_TeachingStepMap[inkey].Count == 0)
        {
            // An emptied key is dropped, so OnButtonShowTeaching then finds nothing for it.
            m_TeachingStepMap.Remove(inkey);
        }
   }

    protected void OnButtonShowTeaching(string inkey, int inStep )
    {
        if ( m_TeachingStepMap.ContainsKey( inkey ) && m_TeachingStepMap[inkey].ContainsKey( inStep ) )
        {
            m_TeachingStepMap[inkey][inStep].OnShowUI();
        }
    }

}
