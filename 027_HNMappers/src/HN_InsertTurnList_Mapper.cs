/*
 * A mapper class that holds a private item code string and returns it from GetCompositeItemCode.
 */
using System;
using Common;
using HMerge.Base;
using System.Windows.Forms;

namespace HN_Mappers
{
	public class HN_InsertTurnList_Mapper
	{
		private String CompositeItemCode;

		public HN_InsertTurnList_Mapper()
		{
		}

		public String GetCompositeItemCode()
		{
			return CompositeItemCode;
		}

	}
}
