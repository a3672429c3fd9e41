/*
 * Adds a single width value to a connection face, on top of what the base class stores. The width
 * is written to and read from a "width" XML attribute, and it is copied along in shallow copies.
 * It can be taken from another face of the same type, or set from Width, Depth and Depth2
 * parameter updates.
 */
using System;
using System.Xml;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Utils;

namespace Welnevan.ParametricBlocks.Balustrading
{
	public class BalustradingConnectionFace : ConnectionFace
	{
		private double mWidth;

		public double Width
		{
			get { return mWidth; }
			set { mWidth = value; }
		}

        public BalustradingConnectionFace(int pNumericId)
            : base(pNumericId)
        {
        }

        public BalustradingConnectionFace()
            : base()
        {
        }

        public BalustradingConnectionFace(int pNumericId, Vect2 pNormal, ConnectionSide pConnectionSide, BuildingBlock pOwnerBlock)
            : base(pNumericId, pNormal, pConnectionSide, pOwnerBlock)
        {
        }

        public override XmlNode Serialize(XmlDocument pDocument)
		{
			XmlNode node = base.Serialize(pDocument);
			XmlHelper.AddAttribute(node, "width", mWidth);
			return node;
		}

		public override void Deserialize(XmlNode pNode, BuildingBlock pParentBlock)
		{
			base.Deserialize(pNode, pParentBlock);
			mWidth = XmlHelper.GetDoubleAttribute(pNode, "width");
		}

		/// <summary>
		/// The cast throws if pFace is another kind of face. NumericId is copied after the base
		/// copy, so the copy ends up with the source's id.
		/// </summary>
		public override void ShallowSet(ConnectionFace pFace)
		{
			base.ShallowSet(pFace);
			BalustradingConnectionFace sconf = (BalustradingConnectionFace)pFace;
			mWidth = sconf.mWidth;
            NumericId = sconf.NumericId;
		}

		/// <summary>
		/// Builds the copy with the same NumericId, then copies every field through ShallowSet.
		/// </summary>
		public override ConnectionFace ShallowCopy()
		{
			BalustradingConnectionFace conf = new BalustradingConnectionFace(NumericId);
			conf.ShallowSet(this);
			return conf;
		}

		/// <summary>
		/// Only Width is taken over; nothing else about the other face is copied. Any face type
		/// other than this one is rejected with an exception rather than ignored.
		/// </summary>
		public override void SynchronizeParameters(ConnectionFace pConnectionFace)
		{
			BalustradingConnectionFace bpconf = (pConnectionFace as BalustradingConnectionFace);
			if (bpconf == null) throw new Exception("ConnectionFace type mismatch!");

			Width = bpconf.Width;
		}

		/// <summary>
		/// Width and depth parameters are written into Width. The value must be a boxed double,
		/// or the cast throws. Rotation angles and other parameters are ignored.
		/// </summary>
		public override void UpdateParameters(ObjectParameter paramName, object paramValue)
		{
			switch (paramName)
			{
				case ObjectParameter.AngleOfRotation:
				case ObjectParameter.AngleOfRotation2:
					break;
				case ObjectParameter.Width:
				case ObjectParameter.Depth:
				case ObjectParameter.Depth2:
					Width = (double)paramValue;
					break;
			}
		}
	}
}
