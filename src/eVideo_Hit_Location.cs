/*
 * Three hit locations for video: Title, Continue and Result.
 */
using UnityEngine;

public enum eVideo_Hit_Location
{
    Title,
    Continue,
    Result
}
