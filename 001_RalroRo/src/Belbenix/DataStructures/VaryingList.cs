/*
 * Extends BufferedList with an unsafe hook for the raw buffer pointer and a way to hand a callback
 * an array cut to the current size.
 */
using UnityEngine;

namespace Belbenix.DataStructures
{
	public abstract class VaryingList<T> : BufferedList<T>
	{
		public delegate void ArrayAction(T [] array);
		
		protected VaryingList() : base()
		{
		}
		
		public unsafe abstract void * GetBufferPointer();

		public void TrimBuffer(ArrayAction action)
		{
			AsArrayOfLength(size, action);
		}
	}
}
