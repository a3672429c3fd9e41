/*
 * One lazily created shared counter hands out integer ids. NewId increments before returning, so
 * the first id is 1. Raise only ever moves the counter upward, so ids loaded from storage are not
 * handed out again.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.AppFwExt;
using Welnevan.Wireframe;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.ParametricBlocks
{
	public class NumericIdProvider
	{
		int mCounter;
	
		private NumericIdProvider() {
			mCounter = 0;
		}
		
		private static NumericIdProvider mInstance;
		public static NumericIdProvider Provider
		{
			get
			{
				if (mInstance == null)
					mInstance = new NumericIdProvider();
				return mInstance;
			}
		}
		
		public int Counter
		{
			get
			{
				return mCounter;
			}
			set
			{
				mCounter = value;
			}
		}
		
		public virtual int NewId()
		{
			return ++mCounter;
		}
		
		public void Raise(int pValue)
		{
			// Never lowers the counter: Raise(5) with the counter at 9 leaves it at 9.
			mCounter = System.Math.Max(mCounter, pValue);
		}
	}
}
