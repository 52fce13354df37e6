#region Header
/**
 * JsonMapper.cs
 *   JSON to .Net object and object to JSON conversions.
 **/
#endregion

#if UNITY_2018_4_OR_NEWER
#define IS_CLR_TYPE_EXTENSIONS_DEFINED
#endif

#if UNITY_2018_3_OR_NEWER
#define HAS_ADD_USING_FOR_UNITY_ENGINE_TYPES
#endif

using System;
using System.Reflection;

using LitJson;

#if HAS_ADD_USING_FOR_UNITY_ENGINE_TYPES
using UnityEngine;
#endif

namespace LitJson
{
    internal struct PropertyMetadata
    {
        public MemberInfo Info;
        public bool       IsField;
        public Type       Type;
    }
}
