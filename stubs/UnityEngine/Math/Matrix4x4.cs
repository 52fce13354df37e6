// Stand-in for the Unity engine's math: UnityEngine.Matrix4x4, written for this project from its callers.
// Column vectors (M * v); the single-int indexer is column-major as Unity's: [row + column * 4].
using System;

namespace UnityEngine
{
	public struct Matrix4x4
	{
		public float m00, m10, m20, m30;
		public float m01, m11, m21, m31;
		public float m02, m12, m22, m32;
		public float m03, m13, m23, m33;

		public float this[int index]
		{
			get
			{
				switch (index)
				{
				case 0: return m00; case 1: return m10; case 2: return m20; case 3: return m30;
				case 4: return m01; case 5: return m11; case 6: return m21; case 7: return m31;
				case 8: return m02; case 9: return m12; case 10: return m22; case 11: return m32;
				case 12: return m03; case 13: return m13; case 14: return m23; case 15: return m33;
				default: throw new IndexOutOfRangeException("Invalid matrix index!");
				}
			}
		}
	}
}
