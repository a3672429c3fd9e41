/*
 * Exposes a native surface finish to the context system, reading codes, surface minimums and
 * prices from native memory on each access. A dual-colour finish splits into external and internal
 * finishes, each wrapped once and then cached. The swap flag decides which native side each of
 * them reads, and OrderCode combines both codes. A single-colour finish returns itself for both
 * sides.
 */
namespace Kernel.dotnet.wrapper
{
	using System;

	[ContextClass(TranslateID = 221, DefaultLabel = "Surface finish")]
	public unsafe partial class SurfaceFinish : SurfaceFinishHandle
	{
		public unsafe SurfaceFinish(HM_SurfaceFinish* t) : base(t)
		{
		}

		/// <summary>
		/// Caches for External and Internal; null means not yet built, and once set they are reused
		/// even if the swap flag changes later.
		/// </summary>
		private SurfaceFinish _external = null;
		private SurfaceFinish _internal = null;
		private string _calculationVariable = "";
		private string _calculationVariableMechanical = "";
		private bool _switchInternalExternal = false;
		private bool _isOnlyOneSurface = false;
		[ContextProperty(TranslateID = 796, DefaultLabel = "Is Untreated?")]
		public bool IsUntreated
		{
			get
			{
				// Ordinal comparison, so a different case or an extra space gives false.
				return this.ID == "SYS/Untreated";
			}
		}
		[ContextProperty(TranslateID = 991, DefaultLabel = "Is color swapped?")]
		public bool IsColorSwapped
		{
			get
			{
				return _switchInternalExternal;
			}
		}
		[ContextProperty(TranslateID = 1004, DefaultLabel = "Is only one surface?")]
		public bool IsOnlyOneSurface
		{
			get
			{
				return _isOnlyOneSurface;
			}
		}
		[ContextProperty(TranslateID = 798, DefaultLabel = "Order Number")]
		public string OrderNumber
		{
			get
			{
				return new string(Module1.sku(Module1.tyq(pointer)));
			}
		}
		[ContextProperty(TranslateID = 799, DefaultLabel = "Order Code")]
		public string OrderCode
		{
			get
			{
				if (IsDualColor)
				{
					// With one surface only the external code is returned; otherwise both are
					// joined, so codes A and B give A | B.
					if (_isOnlyOneSurface)
					{
						return External.OrderCode;
					}
					else
					{
						return string.Format("{0} | {1}", External.OrderCode, Internal.OrderCode);
					}
				}
				return new string(Module1.sku(Module1.tyr(pointer)));
			}
		}


		[ContextProperty(TranslateID = 421, DefaultLabel = "Calculation Variable")]
		public string CalculationVariable
		{
			get
			{
				return _calculationVariable;
			}
		}

		[ContextProperty(TranslateID = 800, DefaultLabel = "Calculation Variable Mechanical")]
		public string CalculationVariableMechanical
		{
			get
			{
				return _calculationVariableMechanical;
			}
		}


		[ContextProperty(TranslateID = 802, DefaultLabel = "Surface Minimum (m²)")]
		public double SurfaceMinimum
		{
			get
			{
				// The pointer from szl is cast to H_SurfacePrice* before tyi reads it, while the
				// mechanical minimum passes the result of szm directly.
				return Module1.tyi((H_SurfacePrice*)Module1.szl(pointer));
			}
		}

		[ContextProperty(TranslateID = 804, DefaultLabel = "Mechanical Surface Minimum (m²)")]
		public double MechanicalSurfaceMinimum
		{
			get
			{
				return Module1.tyi(Module1.szm(pointer));
			}
		}

		[ContextProperty(TranslateID = 806, DefaultLabel = "Foil Price Per m²")]
		public double FoilPrice
		{
			get
			{
				return Module1.sln(Module1.tyl(pointer));
			}
		}
		[ContextProperty(TranslateID = 807, DefaultLabel = "Rolling Price Per ml")]
		public double RollingPrice
		{
			get
			{
				return Module1.sln(Module1.tym(pointer));
			}
		}
		[ContextProperty(TranslateID = 51, DefaultLabel = "Type")]
		public SurfaceType Type
		{
			get
			{
				return (SurfaceType)Module1.tyk(pointer);
			}
		}
		[ContextProperty(TranslateID = 478, DefaultLabel = "External")]
        public SurfaceFinish External
        {
            get
            {
                if (_external == null)
                {
                    if (IsDualColor)
                    {
                        HM_SurfaceFinish* hmsurface;
                        // With the swap flag set the external side reads from typ, which Internal
                        // otherwise uses, so the flag exchanges the two sides.
                        if (_switchInternalExternal)
                        {
                            hmsurface = Module1.typ(pointer);
                        }
                        else
                        {
                            hmsurface = Module1.tyo(pointer);
                        }
                        _external = new SurfaceFinish(hmsurface);
                    }
                    else
                    {
                        // A single-colour finish is its own external side, so this same object
                        // comes back.
                        _external = this;
                    }
                }
                return _external;
            }
        }
		[ContextProperty(TranslateID = 477, DefaultLabel = "Internal")]
        public SurfaceFinish Internal
        {
            get
            {
                if (_internal == null)
                {
                    if (IsDualColor)
                    {
                        HM_SurfaceFinish* hmsurface;
                        if (_switchInternalExternal)
                        {
                            hmsurface = Module1.tyo(pointer);
                        }
                        else
                        {
                            hmsurface = Module1.typ(pointer);
                        }
                        _internal = new SurfaceFinish(hmsurface);
                    }
                    else
                    {
                        // Likewise a single-colour finish is its own internal side.
                        _internal = this;
                    }
                }
                return _internal;
            }
        }

        #region Static method
        public static SurfaceFinish RetrieveSurfaceFinish(NativeDbId* surfaceFinishId, bool switchInternalExternal)
        {
            // Both overloads default the remaining flags to false and defer to the three-argument
            // overload.
            return RetrieveSurfaceFinish(surfaceFinishId, switchInternalExternal, false);
        }

        public static SurfaceFinish RetrieveSurfaceFinish(NativeDbId* surfaceFinishId)
        {
            return RetrieveSurfaceFinish(surfaceFinishId, false, false);
        }
        #endregion
    }
}
