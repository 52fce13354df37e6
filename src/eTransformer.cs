/*
 * Playback states for a transformer, and its value kind, scalar or Scalar3.
 */
using UnityEngine;


public enum eTransformerState
{
    eTransformerState_Playing,
    eTransformerState_Pause,
    eTransformerState_Stop,
    eTransformerState_Complete,
}
public enum eTransformerType
{
    eTransformerType_Scalar,
    eTransformerType_Scalar3,
}
