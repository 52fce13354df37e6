/*
 * Wraps FlurryManager event logging and keeps timers for events, one slot per eFlurryData value.
 * The owner must call Update each frame so the running timers advance by Time.deltaTime.
 * Log_Timer_Start creates or replaces a slot's timer. Log_Timer_End reads the elapsed time, frees
 * the slot and logs it in whole minutes.
 */
using UnityEngine;
using System.Collections;

public class Flurry_Log
{
    /// <summary>
    /// Timers are indexed by (int)eFlurryData, so Log_Timer_Start and Log_Timer_End need enum
    /// values below 8.
    /// </summary>
    private Transformer_Scalar[] _Timer = new Transformer_Scalar[8];

    #region methods
    public void Update()
    {
        for (int i = 0; i < 8; i++)
        {
            if (_Timer[i] != null)
            {
                _Timer[i].Update(Time.deltaTime);
            }
        }
    }

    public void Log(eFlurryData flurryData)
    {
        FlurryManager.logEvent(flurryData.ToString());
    }

    public void Log(eFlurryData flurryData, object Data)
    {
        System.Collections.Hashtable Param_Data = new System.Collections.Hashtable();
        // The single extra value is sent under the key "Data".
        Param_Data.Add("Data", Data);

        FlurryManager.logEvent(flurryData.ToString(), Param_Data);
    }

    public void Log_Error(eFlurryData flurryData, string message, string errorClass)
    {
        FlurryManager.onError(flurryData.ToString(), message, errorClass);
    }

    public void Log_Timer_Start(eFlurryData flurryData)
    {
        // Starting again for the same event replaces the running timer and drops its elapsed time.
        _Timer[(int)flurryData] = new Transformer_Scalar(0.0f);

        TransformerEvent_Scalar temp = null;
        temp = new TransformerEvent_Scalar(9999999.0f, 0.0f);
        _Timer[(int)flurryData].AddEvent(temp);
        _Timer[(int)flurryData].OnPlay();
    }

    public void Log_Timer_End(eFlurryData flurryData)
    {
        switch (flurryData)
        {
            // Only New01_InGame_Play_Time is reported. Other values leave their timers running.
            case eFlurryData.New01_InGame_Play_Time:
                {
                    if (_Timer[(int)flurryData] != null)
                    {
                        float timeValue = _Timer[(int)flurryData].GetCurTime();
                        // The slot is cleared before logging, so a second End without a new Start
                        // logs nothing.
                        _Timer[(int)flurryData] = null;

                        // Elapsed seconds are truncated to whole minutes: 150 seconds logs "2" and
                        // 59 seconds logs "0".
                        int minute = (int)(timeValue / 60.0f);
                        System.Collections.Hashtable Param_Data = new System.Collections.Hashtable();
                        Param_Data.Add("Time", minute.ToString());

                        FlurryManager.logEvent(flurryData.ToString(), Param_Data);

                        Debug.Log("Log_Timer_End : " + timeValue);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Drops every timer without logging it.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < 8; i++)
        {
            if (_Timer[i] != null)
            {
                _Timer[i] = null;
            }
        }
    }
    #endregion
}
