/*
 * Connects native pointer-based structures to the WinForms dialogs and controls through static
 * helpers on one shared class. Many small methods move a 64-bit value between two native slots, or
 * hand a pointer to an unshown native routine. Some store a GCHandle in such a slot, recover the
 * managed object from it, and free it. Higher-level helpers fill and select combo boxes of
 * HN_SelectItem entries, parse numbers, build images from PNG files, walk control and permission
 * trees, and open modal dialogs whose results are written back through native pointers or returned
 * as values.
 */
using EvnoroComponents;
using DevComponents.DotNetBar;
using HDialogsControllers;
using HDialogsDataModels;
using HPermissionManagement.Base;
using Presentation.Winforms.Translation;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

namespace Velranex {
  partial class Module1 {
    /// <summary>
    /// Passes the node pointer itself to hph. The helpers further down, such as itf and iuk,
    /// instead first read the pointer stored in the slot they receive.
    /// </summary>
    internal static unsafe void iqt ( std.ux* allocator , std.uy* _Pnode ) {
			global::Module1.hph ( (void*)_Pnode , 1ul , 32ul );
		}

    /// <summary>
    /// Copy helpers like this one read the first 8 bytes at source into the first 8 bytes of target
    /// and return target, so a call can be used directly as an argument; the rest of either
    /// structure is left untouched.
    /// </summary>
    internal static unsafe std.uu* iqv ( std.uw* source , std.uu* target ) {
			*(long*)target = *(long*)source;
			return target;
		}

    internal static unsafe std.vn* iqy ( std.vm* source , std.vn* target ) {
			*(long*)target = *(long*)source;
			return target;
		}

    /// <summary>
    /// Unlike the copy helpers, this stores the address held in value itself, not the data it
    /// points to.
    /// </summary>
    internal static unsafe std.vu* iro ( std.vu* target , std.bb* value ) {
			*(long*)target = (long)value;
			return target;
		}

    internal static unsafe std.vx* isd ( std.ef* source , std.vx* target ) {
			*(long*)target = *(long*)source;
			return target;
		}

    internal static unsafe std.uu* tfu ( std.uw* source , std.uu* target ) {
			*(long*)target = *(long*)source;
			return target;
		}

    internal static unsafe std.wc* isp ( std.wa* source , std.wc* target ) {
			*(long*)target = *(long*)source;
			return target;
		}

    internal static unsafe std.we* isr ( std.wg* source , std.we* target ) {
			*(long*)target = *(long*)source;
			return target;
		}

    internal static unsafe std.wn* ita ( std.wo* source , std.wn* target ) {
			*(long*)target = *(long*)source;
			return target;
		}

    internal static unsafe void itb ( std.wo* Left ) {
			global::Module1.itg ( Left );
		}

    internal static unsafe std.wr* itc ( std.wq* source , std.wr* target ) {
			*(long*)target = *(long*)source;
			return target;
		}

    /// <summary>
    /// Dereferences node to get the stored pointer and passes that pointer, not the address of
    /// node, to hph.
    /// </summary>
    internal static unsafe void itf ( std.ws* node ) {
			global::Module1.hph ( (void*)*(long*)node , 1ul , 80ul );
		}

    internal static unsafe void ito ( std.xe* _Left ) {
			global::Module1.kbu ( (H_String*)_Left );
		}

    internal static unsafe std.xf* itr ( std.xh* source , std.xf* target ) {
			*(long*)target = *(long*)source;
			return target;
		}

    internal static unsafe std.wx* itv ( std.xi* source , std.wx* target ) {
			*(long*)target = *(long*)source;
			return target;
		}

    internal static unsafe std.xj* itx ( std.xc* source , std.xj* target ) {
			*(long*)target = *(long*)source;
			return target;
		}

    internal static unsafe std.xl* itz ( std.xm* source , std.xl* target ) {
			*(long*)target = *(long*)source;
			return target;
		}

    internal static unsafe std.xp* iub ( std.xo* source , std.xp* target ) {
			*(long*)target = *(long*)source;
			return target;
		}

    internal static unsafe std.xr* iud ( std.xb* source , std.xr* target ) {
			*(long*)target = *(long*)source;
			return target;
		}

    internal static unsafe std.xt* iuf ( std.xa* source , std.xt* target ) {
			*(long*)target = *(long*)source;
			return target;
		}

    internal static unsafe std.xw* iuj ( std.bq* source , std.xw* target ) {
			*(long*)target = *(long*)source;
			return target;
		}

    internal static unsafe void iuk ( std.yb* Left ) {
			global::Module1.hph ( (void*)*(long*)Left , 1ul , 104ul );
		}

    internal static unsafe void iun ( std.yd* Left ) {
			global::Module1.hph ( (void*)*(long*)Left , 1ul , 88ul );
		}

    /// <summary>
    /// The bool result is marshalled as a single byte. The comparer argument is not used; equality
    /// comes from lwn alone.
    /// </summary>
    [return: MarshalAs ( UnmanagedType.U1 )]
    internal static unsafe bool iuq ( std.yc* comparer , H_String* _Left , H_String* _Right ) {
			return global::Module1.lwn ( _Left , _Right );
		}

    internal static unsafe std.rs* hui ( std.hp* source , std.rs* target ) {
			*(long*)target = *(long*)source;
			return target;
		}

    internal static unsafe void iwa ( std.hp* Left ) {
			global::Module1.ivz ( Left );
		}

    internal static unsafe std.yq* iww ( std.ys* source , std.yq* target ) {
			*(long*)target = *(long*)source;
			return target;
		}

    internal static unsafe std.yt* iwy ( std.yv* source , std.yt* target ) {
			*(long*)target = *(long*)source;
			return target;
		}

    internal static unsafe std.yw* ixb ( std.lv* source , std.yw* target ) {
			*(long*)target = *(long*)source;
			return target;
		}

    internal static unsafe void ixc ( std.lv* Left ) {
			global::Module1.ixh ( Left );
		}

    internal static unsafe void ixd ( std.yy* Left ) {
			global::Module1.hph ( (void*)*(long*)Left , 1ul , 48ul );
		}

    internal static unsafe void ixf ( std.za* Left ) {
			global::Module1.hph ( (void*)*(long*)Left , 1ul , 520ul );
		}

    /// <summary>
    /// Stores the int pointer's address into target's first 8 bytes, the same way iro does.
    /// </summary>
    internal static unsafe std.zh* iyd ( std.zh* target , int* value ) {
			*(long*)target = (long)value;
			return target;
		}
	}

	//===========================

	partial class Module1 {
    internal static void ProxySender ( ) {
		}

    /// <summary>
    /// iyw and iyx treat their argument as a handle slot and release it through iyz, so the slot
    /// reads zero afterwards.
    /// </summary>
    internal static unsafe void iyw ( boost._bi.zm* Left ) {
			iyz ( (zk*)Left );
		}

    internal static unsafe void iyx ( boost._bi.zn* Left ) {
			iyz ( (zk*)Left );
		}

    /// <summary>
    /// The slot's first 8 bytes hold a GCHandle converted to an integer; this rebuilds the handle
    /// and casts its target. A zeroed slot gives a default handle, and reading its Target throws.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe DLG_WU_MFCPart iyy ( zk* rBase ) {
			nint h = new IntPtr ( *(long*)rBase );
			GCHandle gch = (GCHandle)h;
			return (DLG_WU_MFCPart)gch.Target;
		}

    /// <summary>
    /// Frees the GCHandle held in the slot and then zeroes the slot, so a second free or read hits
    /// the zero value rather than a stale handle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void iyz ( zk* rBase ) {
			nint h = new IntPtr ( *(long*)rBase );
			GCHandle gch = (GCHandle)h;
			gch.Free ();
			*(long*)rBase = 0L;
		}

    /// <summary>
    /// Allocates a new normal GCHandle to the same object and writes it into r. r and Instance then
    /// hold separate handles, and each must be released through iyz on its own.
    /// </summary>
    [SpecialName]
    internal static unsafe zk* iza ( zk* r , zk* Instance ) {
			nint h = new IntPtr ( *(long*)Instance );

			IntPtr gch;
			GCHandle gchandle = (GCHandle)h;
			gch = (IntPtr)GCHandle.Alloc ( gchandle.Target );

			*(long*)r = (long)gch.ToPointer ();
			return r;
		}
	}

	//===========================

	partial class Module1 {
    internal static unsafe void izk ( boost.gq* _this ) {
			global::Module1.htr ( (boost.gs*)_this );
		}

    /// <summary>
    /// Walks a ribbon item tree depth first and registers each non-container item under the name of
    /// its enclosing element. Example: a container "grp" that holds button "btnSave" with empty
    /// Text registers ("grp", "btnSave", "btnSave").
    /// </summary>
    internal static void FillRibbonElementSubItems ( string elementName , IList elementItems ) {
			foreach ( BaseItem item in elementItems )
			{
				// Compares exact runtime types, so a subclass of ItemContainer is registered like
				// an ordinary item. A container is never registered itself; its children go under
				// the container's own name.
				if ( item.GetType () == typeof ( ItemContainer ) )
					FillRibbonElementSubItems ( item.Name , item.SubItems );
				else {
					string itemText;

					// Only an exactly empty Text falls back to Name; a null Text is passed on as
					// null.
					if ( item.Text != string.Empty )
						itemText = item.Text;
					else
						itemText = item.Name;

					HMenuItemPermissionRepository.Default.AddSubMenuItem ( elementName , item.Name , itemText );
					// Registered items are still recursed into, so their sub-items are recorded
					// under the item's name.
					FillRibbonElementSubItems ( item.Name , item.SubItems );
				}
			}
		}

    /// <summary>
    /// Copies matching entries from allMenuItemPermissions into dstMenuItemPermissions as new
    /// key/name objects. Children are appended to the same flat list, not nested, and children of
    /// an entry that is not copied are never visited.
    /// </summary>
    internal static void FillMenuPermissions ( List<HMenuItemPermission> dstMenuItemPermissions , List<HMenuItemPermission> allMenuItemPermissions , HPermissionManagement.Base.HPermission srcPermission ) {
			bool menuActive = true;

			foreach ( HMenuItemPermission itemPerm in allMenuItemPermissions )
			{
				string key = itemPerm.Key;
				string Name = itemPerm.Name;

				// An entry is copied when the current default permission lacks the menu key, or
				// when srcPermission has it.
				if ( HPermissionRepository.HasMenuPermission ( key , HPermissionRepository.Default.GetPermission () ) != menuActive
						|| HPermissionRepository.HasMenuPermission ( key , srcPermission ) ) {
					HMenuItemPermission dstPerm = new HMenuItemPermission ( key , Name );
					dstMenuItemPermissions.Add ( dstPerm );

					FillMenuPermissions ( dstMenuItemPermissions , itemPerm.Children , srcPermission );
				}
			}
		}

    /// <summary>
    /// Stores the construction pointer's address into the first 8 bytes of Second and returns
    /// Second.
    /// </summary>
    internal static unsafe HN_DGPartsList* izp ( HN_DGPartsList* Second , H_Construction* construction ) {
			*(long*)Second = (long)construction;
			return Second;
		}

    /// <summary>
    /// Same GCHandle recovery as iyy, but the target is cast to IHN_DrawingModel.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe IHN_DrawingModel izx ( zs* rBase ) {
			nint h = new IntPtr ( *(long*)rBase );
			GCHandle gch = (GCHandle)h;
			return (IHN_DrawingModel)gch.Target;
		}

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void izy ( zs* rBase ) {
			nint h = new IntPtr ( *(long*)rBase );
			GCHandle gch = (GCHandle)h;
			gch.Free ();
			*(long*)rBase = 0L;
		}
	}

	//===========================

	partial class Module1 {
    internal static unsafe void jad ( std.bn* _this ) {
			global::Module1.jag ( _this );
		}

    internal static unsafe std.zv* jak ( std.bn* Left , std.zv* c71 ) {
			*(long*)c71 = *(long*)Left;
			return c71;
		}

    /// <summary>
    /// Reads bytes up to the first zero byte; the pointer must reference a zero-terminated buffer.
    /// </summary>
    internal static unsafe string Char_To_String ( sbyte* AString ) => new string ( AString );

    /// <summary>
    /// Rejects a muj value of 1 or less, then requires mui in 1 to 12 and muh in 1 to 31. Only
    /// these fixed ranges are checked, so for example mui 2 with muh 31 passes.
    /// </summary>
    [return: MarshalAs ( UnmanagedType.U1 )]
    internal static unsafe bool ValidateDate ( H_Date* ADate ) => global::Module1.muj ( ADate )<=1u ? false :
				( global::Module1.mui ( ADate )<1u||12u<global::Module1.mui ( ADate )||global::Module1.muh ( ADate )<1u||31u<global::Module1.muh ( ADate ) ? false : true );

    /// <summary>
    /// Returns the empty string when nothing is selected. A selected item that is not an
    /// HN_SelectItem makes the cast throw.
    /// </summary>
    internal static string GetDataFromComboBox ( ComboBox AComboBox ) => AComboBox.SelectedItem != null ? ( (HN_SelectItem)AComboBox.SelectedItem ).Description : "";

    /// <summary>
    /// A null selection gives -1 through the null-conditional; a non-HN_SelectItem selection throws
    /// on the cast.
    /// </summary>
    internal static int GetIDFromComboBox ( ComboBox AComboBox ) {
			return ( (HN_SelectItem)AComboBox.SelectedItem )?.ID ?? -1;
		}

    /// <summary>
    /// Selects and returns the index of the first item whose ID equals AID. An AID of -1 matches
    /// the first item. Example: IDs 7, 3 and AID 3 select and return 1. When there is no match, -1
    /// is returned and the selection is left as it was.
    /// </summary>
    internal static int SelectComboBoxItemByIDAndReturnIndex ( ComboBox AComboBox , int AID ) {
			int i;

			for ( i=0; i<AComboBox.Items.Count; i++ ) {
				if ( ( (HN_SelectItem)AComboBox.Items [ i ] ).ID==AID||AID==-1 ) {
					AComboBox.SelectedIndex=i;
					return i;
				}
			}

			return -1;
		}

    [return: MarshalAs ( UnmanagedType.U1 )]
    internal static bool SelectComboBoxItemByID ( ComboBox AComboBox , int AID ) {
			int i = 0;
			bool rBool = false;

			if ( 0<AComboBox.Items.Count ) {
				// The loop stops at the first match because rBool is checked in the condition, so
				// later items with the same ID are never selected. -1 again matches the first
				// item.
				do {
					if ( ( (HN_SelectItem)AComboBox.Items [ i ] ).ID==AID||AID==-1 ) {
						rBool=true;
						AComboBox.SelectedIndex=i;
					}

					++i;
				} while ( !rBool&&i<AComboBox.Items.Count );
			}

			return rBool;
		}

    /// <summary>
    /// Replaces the combo box contents with the list's items in list order. An empty list leaves
    /// the box empty.
    /// </summary>
    internal static void PopulateComboBoxWithSelectList ( ComboBox AComboBox , HN_SelectItemList SIList ) {
			// Items are cleared before BeginUpdate, so the clear happens outside the batched
			// update.
			AComboBox.Items.Clear ();
			AComboBox.BeginUpdate ();

			int i = 0;

			if ( 0<SIList.Count ) {
				do {
					AComboBox.Items.Add ( SIList [ i ] );
					++i;
				} while ( i<SIList.Count );
			}

			AComboBox.EndUpdate ();
		}

    /// <summary>
    /// Like PopulateComboBoxWithSelectList, but each description gains its ID in parentheses.
    /// Example: ID 12 with "Oak" becomes "(12) Oak".
    /// </summary>
    internal static void PopulateComboBoxWithSelectListAndIdPrefix ( ComboBox AComboBox , HN_SelectItemList SIList ) {
			AComboBox.Items.Clear ();
			AComboBox.BeginUpdate ();

			int i = 0;

			if ( 0<SIList.Count ) {
				HN_SelectItem pItem;

				do {
					pItem=SIList [ i ];
					int itemId = pItem.ID;
					// The description is changed on the list's own item object, which is the same
					// object added to the combo box.
					pItem.Description="("+itemId+") "+pItem.Description;
					AComboBox.Items.Add ( pItem );
					++i;
				} while ( i<SIList.Count );
			}

			AComboBox.EndUpdate ();
		}

    /// <summary>
    /// The combo box keeps references to the item objects after the list is disposed at the end of
    /// the using block.
    /// </summary>
    internal static void PopulateComboBoxWithChoice ( ComboBox AComboBox , HN_DbId ADI ) {
			using ( HN_SelectItemList SIList = new ( ) ) {
				SIList.PopulateWithChoice ( ADI );
				PopulateComboBoxWithSelectList ( AComboBox , SIList );
				SIList.SorteList ();
			}
		}

    internal static void PopulateComboBoxWithChoiceAndIdPrefix ( ComboBox AComboBox , HN_DbId ADI ) {
			using ( HN_SelectItemList SIList = new ( ) ) {
				SIList.PopulateWithChoice ( ADI );
				PopulateComboBoxWithSelectListAndIdPrefix ( AComboBox , SIList );
			}
		}

    internal static void PopulateComboBoxWithChoiceAlphaCode ( ComboBox AComboBox , HN_DbId ADI ) {
			using ( HN_SelectItemList SIList = new ( ) ) {
				SIList.PopulateWithChoiceAlphaCode ( ADI );
				PopulateComboBoxWithSelectList ( AComboBox , SIList );
			}
		}

    /// <summary>
    /// The group must be opened before the AddLanguageText calls and closed before the list is
    /// copied into the combo box.
    /// </summary>
    internal static void PopulateComboBoxWithFixedGlazingTypes ( ComboBox AComboBox ) {
			using ( HN_SelectItemList SIList = new ( ) ) {
				if ( SIList != null ) {
					SIList.OpenLanguageGroup ( "FFE_TYPE" );
					SIList.AddLanguageText ( 100 , 0 );
					SIList.AddLanguageText ( 4 , 4 );
					SIList.AddLanguageText ( 3 , 3 );
					SIList.AddLanguageText ( 5 , 5 );
					SIList.CloseLanguageGroup ();
					PopulateComboBoxWithSelectList ( AComboBox , SIList );
				}
			}
		}

    internal static void PopulateComboBoxWithGlassTypes ( ComboBox AComboBox ) {
			using ( HN_SelectItemList SIList = new ( ) ) {
				if ( SIList != null ) {
					SIList.OpenLanguageGroup ( "COMMANDS" );
					SIList.AddLanguageText ( 242 , 16 );
					SIList.AddLanguageText ( 243 , 25 );
					SIList.AddLanguageText ( 244 , 26 );
					SIList.CloseLanguageGroup ();
					PopulateComboBoxWithSelectList ( AComboBox , SIList );
				}
			}
		}

    /// <summary>
    /// Fills the box with partner prefixes. In one mode, decided by lnu applied to kcc, it
    /// preselects an entry whose text is exactly "K" when one exists; otherwise the selection is
    /// left alone.
    /// </summary>
    internal static void PopulateComboBoxWithPartnerPrefix ( ComboBox AComboBox , [MarshalAs ( UnmanagedType.U1 )] bool bWithMinusItem ) {
			using ( HN_SelectItemList SIList = new ( ) ) {
				if ( SIList != null ) {
					SIList.PopulateWithPartnerPrefix ( bWithMinusItem );
					PopulateComboBoxWithSelectList ( AComboBox , SIList );

					if ( global::Module1.lnu ( global::Module1.kcc () ) == 1 ) {
						int preIndex = AComboBox.FindStringExact ( "K" );
						if ( preIndex >= 0 )
							AComboBox.SelectedIndex = preIndex;
					}
				}
			}
		}

    /// <summary>
    /// Same as the partner version, but when no exact "K" entry exists it selects index 0, which
    /// throws on an empty combo box.
    /// </summary>
    internal static void PopulateComboBoxWithFabricatorPrefixForSpecificity ( ComboBox AComboBox , [MarshalAs ( UnmanagedType.U1 )] bool bWithMinusItem ) {
			using ( HN_SelectItemList SIList = new ( ) ) {
				if ( SIList != null ) {
					SIList.PopulateWithFabricatorPrefixForSpecificity ( bWithMinusItem );
					PopulateComboBoxWithSelectList ( AComboBox , SIList );

					if ( global::Module1.lnu ( global::Module1.kcc () ) == 1 ) {
						int preIndex = AComboBox.FindStringExact ( "K" );
						if ( preIndex >= 0 )
							AComboBox.SelectedIndex = preIndex;
						else
							AComboBox.SelectedIndex = 0;
					}
				}
			}
		}

    /// <summary>
    /// Chooses how to fill the list from the permanent data type. Local sourcers get user prefixes
    /// and the service layer gets partner prefixes for layers. The two energy import types and the
    /// filling gas type get fabricator descriptions filtered by bOnlyCustomerData; every other type
    /// gets partner prefixes for that type.
    /// </summary>
    internal static void PopulatePrefixForPermanentData ( VELRANEX_pt_type aType , HN_SelectItemList m_pLibrairieList , [MarshalAs ( UnmanagedType.U1 )] bool bOnlyCustomerData ) {
			if ( aType==VELRANEX_pt_type.VELRANEX_pt_LocalSourcers ) {
				PopulateWithUserPrefix ( m_pLibrairieList );
			} else if ( aType==VELRANEX_pt_type.VELRANEX_pt_ServiceLayer ) {
				PopulateWithPartnerPrefixForLayer ( m_pLibrairieList );
			} else if ( aType!=VELRANEX_pt_type.VELRANEX_pt_EnergyImport&&aType!=VELRANEX_pt_type.VELRANEX_pt_EnergyImportW&&aType!=VELRANEX_pt_type.VELRANEX_pt_FillingGasType ) {
				PopulateWithPartnerPrefixForPermanentData ( m_pLibrairieList , aType );
			} else {
				PopulateWithFabricatorDescription ( m_pLibrairieList , aType , bOnlyCustomerData );
			}
		}

    [return: MarshalAs ( UnmanagedType.U1 )]
    internal static unsafe bool String_To_Double ( string aString , double* value )
    => StringToDouble ( aString , value );

    internal static string DoubleToString ( double Val , byte DigitsAfterComma )
    => string.Format ( "{0}" , Val );

    /// <summary>
    /// Accepts "." as the decimal separator in any culture. Example: under a culture using ",",
    /// "2.5" becomes "2,5" and parses to 2.5. A null argument throws on Replace.
    /// </summary>
    internal static double GetDoubleValueFromString ( string sTextValue ) {
			double aDouble;

			// testing for default culture separator
			string defaultSeparator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;

			// Every "." is replaced, so input that also uses "." as a group separator, or that
			// already uses ",", may fail to parse.
			sTextValue=sTextValue.Replace ( "." , defaultSeparator );
			if ( double.TryParse ( sTextValue , out aDouble ) ) {
				return aDouble;
			}

			// Parse failure returns 0.0, so a caller cannot tell it apart from a real zero.
			return 0.0;
		}

    /// <summary>
    /// Returns the larger of aWidth and the widest item text measured in aFont, truncated to an
    /// int. Example: aWidth 100 with items measuring 80.7 and 132.4 gives 132. A temporary Label
    /// only provides the Graphics used for measuring.
    /// </summary>
    internal static int DropDownWidthCalculation ( HN_SelectItemList acalcVarList , Font aFont , int aWidth ) {
			int calcHorWidth;
			int maxWidth;
			using ( Label calcLabel = new ( ) ) {
				using ( Graphics gfx = calcLabel.CreateGraphics () ) {
					maxWidth=aWidth;

					if ( acalcVarList.Count>0 ) {
						for ( int i = 0; i<acalcVarList.Count; i++ ) {
							HN_SelectItem item = acalcVarList [ i ];
							calcHorWidth=(int)gfx.MeasureString ( item.ToString () , aFont ).Width;

							maxWidth= Math.Max(maxWidth, calcHorWidth);
						}
					}
				}
			}

			return Convert.ToInt32 ( maxWidth );
		}

    /// <summary>
    /// Recurses through the whole control tree and sets Enabled only on TextBox controls; other
    /// controls keep their state. A null collection is ignored.
    /// </summary>
    internal static void EnabledDisabledControlsForm ( Control.ControlCollection aCurrentCollection , [MarshalAs ( UnmanagedType.U1 )] bool aEnabled ) {
			if ( aCurrentCollection != null ) {
				if ( 0<aCurrentCollection.Count ) {
					int aBoucle = 0;

					do {
						// Children are visited before the control itself, so a TextBox nested
						// inside another TextBox is handled too.
						EnabledDisabledControlsForm ( aCurrentCollection [ aBoucle ].Controls , aEnabled );

						if ( aCurrentCollection [ aBoucle ] is TextBox )
							( aCurrentCollection [ aBoucle ] as TextBox ).Enabled=aEnabled;

						aBoucle++;
					} while ( aBoucle<aCurrentCollection.Count );
				}
			}
		}

    /// <summary>
    /// Selects the first item whose Description equals aDescription with ordinal, case-sensitive
    /// string equality, and returns whether one was found.
    /// </summary>
    [return: MarshalAs ( UnmanagedType.U1 )]
    internal static bool SelectComboBoxItemByDescription ( ComboBox AComboBox , string aDescription ) {
			int i = 0;
			bool rBool = false;

			if ( 0<AComboBox.Items.Count ) {
				do {
					if ( ( (HN_SelectItem)AComboBox.Items [ i ] ).Description == aDescription ) {
						rBool=true;
						AComboBox.SelectedIndex=i;
					}

					++i;
				} while ( !rBool&&i<AComboBox.Items.Count );
			}

			return rBool;
		}

    /// <summary>
    /// Disposes every non-null entry, nulls its slot, and then clears the list. Null entries are
    /// skipped without error.
    /// </summary>
    internal static void UnlockDB ( LockList locked ) {
			int rBoucle = 0;

			if ( 0<locked.size () ) {
				do {
					IDisposable pIDisposable = locked [ rBoucle ];
					if ( pIDisposable != null )
						pIDisposable.Dispose ();

					// size() is re-read on each pass, so the loop follows the list's current
					// length.
					locked [ rBoucle ]=null;
					++rBoucle;
				} while ( rBoucle<locked.size () );
			}

			locked.clear ();
		}

    internal static HN_TreeNode GetNode ( HN_EditedObject parent , HN_EditedObject @object ) {
			int i;
			for ( i = 0; i<@object.TreeNodeList.Count; i++ )
			{
				HN_TreeNode pTreeNode = @object.TreeNodeList [ i ];
				HN_TreeNode pParentNode = pTreeNode.Parent;

				if ( pParentNode != null&& pParentNode.ItemData == parent)
					return pTreeNode;
			}

			return null;
		}

    /// <summary>
    /// Selects the entry whose text matches the first article's fabricator prefix, or index 0 when
    /// none matches; an empty combo box makes that fallback throw.
    /// </summary>
    internal static unsafe void SetComboboxFromArticleFabricatorPrefix ( VelranexComboBox aComboBox , H_VelranexObjectHandler* aVelranexObjectHandler , [MarshalAs ( UnmanagedType.U1 )] bool bLongPrefix ) {
			string fabricatorPrefix = FirstArticleFabricatorPrefix ( aVelranexObjectHandler , bLongPrefix );

			int i = aComboBox.FindStringExact ( fabricatorPrefix );
			if ( i >= 0 )
				aComboBox.SelectedIndex = i;
			else
				aComboBox.SelectedIndex = 0;
		}

    internal static unsafe void SetComboboxFromArticlePartnerPrefix ( VelranexComboBox aComboBox , H_VelranexObjectHandler* aVelranexObjectHandler ) {
			int i = aComboBox.FindStringExact ( FirstArticlePartnerPrefix ( aVelranexObjectHandler ) );
			if ( i >= 0 )
				aComboBox.SelectedIndex = i;
			else
				aComboBox.SelectedIndex = 0;
		}

    /// <summary>
    /// Decodes the file into a Bitmap and re-encodes it as PNG into a new stream. The stream's
    /// position is left at its end, which does not affect callers that use ToArray.
    /// </summary>
    internal static System.IO.MemoryStream CreatePNGStream ( string sPNGFileName ) {
			Bitmap pPNG = new ( sPNGFileName );
			System.IO.MemoryStream pStream = new ( );
			pPNG.Save ( pStream , ImageFormat.Png );

			return pStream;
		}

    /// <summary>
    /// The caller owns the returned block and must release it with Marshal.FreeHGlobal; CreateImage
    /// does this after building the image.
    /// </summary>
    internal static IntPtr CreateUnmanagedMemoryPointer ( byte[] hByteArray ) {
			// Allocate unmanaged memory
			IntPtr hIntPtr = Marshal.AllocHGlobal ( hByteArray.Length );

			// Copy the bytes to unmanaged memory
			Marshal.Copy ( hByteArray , 0 , hIntPtr , hByteArray.Length );

			return hIntPtr;
		}

    /// <summary>
    /// pSource must point to at least iLength readable bytes; an iLength of zero gives an empty
    /// array.
    /// </summary>
    internal static unsafe byte[] CreateByteArray ( void* pSource , int iLength ) {
			IntPtr hIntPtr = new IntPtr ( pSource );

			byte[] hByteArray = new byte[iLength];
			Marshal.Copy ( hIntPtr , hByteArray , 0 , iLength );

			return hByteArray;
		}

    /// <summary>
    /// Converts a PNG file to bytes, copies them to unmanaged memory, and builds an H_Image from
    /// that buffer with mqu. It returns null if the 80-byte allocation returned null.
    /// </summary>
    internal static unsafe H_Image* CreateImage ( string sPNGFileName ) {
			H_Image* Result;
			System.IO.MemoryStream pStream = CreatePNGStream ( sPNGFileName );
			IntPtr byteArrayPointer = CreateUnmanagedMemoryPointer ( pStream.ToArray () );

			H_Image* pImage = (H_Image*)global::Module1.@new ( 80ul );
			bool constructed = false;

			try {
				if ( pImage != null )
					Result= global::Module1.mqu ( pImage , (byte*)byteArrayPointer.ToPointer () , 0u , 0u , 0u , (uint)pStream.Length );
				else
					Result= null;

				// constructed is set only after mqu returns, so if mqu throws, the finally block
				// deletes the 80-byte allocation before the exception propagates.
				constructed = true;
			} finally {
				if ( !constructed )
					global::Module1.delete ( pImage , 80ul );
			}

			// The unmanaged byte buffer is released once mqu has returned.
			Marshal.FreeHGlobal ( byteArrayPointer );

			return Result;
		}

    internal static void InitFramework3DInterface () {
			HN_InheritedInterfCom.Init ();
		}

    internal static void InitWYSIWYGReportGeneratorInterface () {
			HN_KernelDotNetVelranexInterface.Init (); }

    internal static void InitTranslationInterface () {
			HN_FlyTranslation.Init (); }

    /// <summary>
    /// Creates the list only when no instance exists, so repeated calls keep the first one.
    /// </summary>
    internal static void InitManageLanguageItemList () {
			if ( LanguageItemListWrapper.Instance==null )
				LanguageItemListWrapper.Instance=new HN_LanguageItemList ();
		}

    internal static void InitGlobalTool ()
    {
			HN_GlobalTool.SetInstance(new HN_GlobalToolImpl());
		}
	}

	//===========================

	partial class Module1 {
    internal static unsafe void jan ( PtDate* g_pDateSauv ) {
		}
	}

	//===========================

	partial class Module1 {
    /// <summary>
    /// Returns 1 and zeroes all three pack-unit outputs when the condition is off. Otherwise it
    /// shows the dialog, returns 1 for Yes and 2 for any other result, and writes the dialog's pack
    /// units whatever the answer was. Each output receives only an int written over its first 4
    /// bytes.
    /// </summary>
    internal static unsafe int SelectOrderPaOptimParams ( opti_krit_stueck* a_PUFittings , opti_krit_stueck* a_PUAccessories , opti_krit_stueck* a_PUAddPieceArticles ) {
			int rInt = 1;

			if ( global::Module1.kes ( global::Module1.myg ( global::Module1.myf ( global::Module1.hrn ( global::Module1.kcc ( ) ) ) ) ) != 0 ) {
				using ( Dlg_WF_OrderPaOptimParamSelect pDlg = new ( Dlg_WF_Main.Manager ) ) {
					if ( pDlg.ShowDialog () == DialogResult.Yes )
						rInt = 1;
					else
						rInt = 2;

					*(int*)a_PUFittings=(int)pDlg.GetPackUnitFittings ();
					*(int*)a_PUAccessories=(int)pDlg.GetPackUnitAccessories ();
					*(int*)a_PUAddPieceArticles=(int)pDlg.GetPackUnitAddPieceArticles ();
				}
			} else {
				*(int*)a_PUFittings=0;
				*(int*)a_PUAccessories=0;
				*(int*)a_PUAddPieceArticles=0;
			}

			return rInt;
		}
	}

	//===========================

	partial class Module1 {
    internal static void EditPrintAllDocumentsConfiguration () {
			new Dlg_WF_PrintAllDocuments ( Dlg_WF_Main.Manager , false ).ShowDialog ();
		}

    /// <summary>
    /// Runs the import dialog and returns its isImportOK result once the dialog has closed but
    /// before it is disposed.
    /// </summary>
    internal static int ImportLocalSourcing () {
			using ( Dlg_WF_LocalSourcingImport pDlg = new ( ) ) {
				pDlg.ShowDialog ();
				return pDlg.isImportOK ();
			}
		}

    /// <summary>
    /// Does nothing when mxl yields null. Otherwise it loads the type's object type and class into
    /// the dialog, shows it only when IsReady, and writes the chosen class back through mxi only on
    /// OK.
    /// </summary>
    internal static unsafe void ShowTypeRefClass ( H_FrameworkTypeReference* pRef ) {
			H_TypeReference* pTypeRef = global::Module1.mxl ( pRef );
			if ( pTypeRef != null ) {
				using ( Dlg_WF_TypeRefClass pDlg = new ( ) ) {
					pDlg.ObjectType=global::Module1.mxk ( global::Module1.mxl ( pRef ) );
					pDlg.TypeClass=global::Module1.mxj ( pTypeRef );
					if ( pDlg.IsReady&&pDlg.ShowDialog () == DialogResult.OK ) {
						global::Module1.mxi ( global::Module1.mxl ( pRef ) , pDlg.TypeClass );
					}
				}
			}
		}

    /// <summary>
    /// WaitForPendingFinalizers blocks until finalizers queued by the collection have run; memory
    /// held by those finalized objects is reclaimed in a later collection.
    /// </summary>
    internal static void GCCollect () {
			System.GC.Collect ();
			System.GC.WaitForPendingFinalizers ();
		}

    [return: MarshalAs ( UnmanagedType.U1 )]
    internal static unsafe bool OptionGeneralSetting ( HP_OrderNumberConfig* pOptionsGeneralConfig ) {
			using ( Dlg_WF_OptionGeneral pDlg = new ( Dlg_WF_Main.Manager , pOptionsGeneralConfig ) ) {
				return pDlg.ShowDialog () == DialogResult.OK ? true : false;
			}
		}

    internal static void OpenWFViewModules () {
			using ( Dlg_WF_ListModules tc = new ( ) ) {
				tc.ShowDialog ();
			}
		}

    /// <summary>
    /// Returns the dialog's ShouldExitProgram answer after it closes, whatever button closed it.
    /// </summary>
    [return: MarshalAs ( UnmanagedType.U1 )]
    internal static bool OpenWFCheckForLicense () {
			using ( Dlg_WF_CheckLicense tc = new ( ) ) {
				tc.ShowDialog ();

				return tc.ShouldExitProgram ();
			}
		}

    internal static void CheckZoneAndShellForLengthArticle () {
			using ( Dlg_WF_CheckArticleIntegrity tc = new ( Dlg_WF_Main.Manager ) ) {
				tc.ShowDialog ();
			}
		}

    /// <summary>
    /// This overload clears TopMost before showing; the H_Help overload below does not.
    /// </summary>
    [return: MarshalAs ( UnmanagedType.U1 )]
    internal static unsafe bool ShowRtfViewerWF ( H_WinFormRtfViewer* pWinFormRtfViewer ) {
			using ( Dlg_WF_RtfViewer pDlg = new ( pWinFormRtfViewer ) ) {
				pDlg.TopMost=false;
				return pDlg.ShowDialog () == DialogResult.OK ? true : false;
			}
		}

    [return: MarshalAs ( UnmanagedType.U1 )]
    internal static unsafe bool ShowRtfViewerWF ( H_Help* help ) {
			using ( Dlg_WF_RtfViewer pDlg = new ( help ) ) {
				return pDlg.ShowDialog () == DialogResult.OK ? true : false; } }

    /// <summary>
    /// Calls kba once for each permanent data type in the list, skipping entries marked
    /// VELRANEX_pt_Unused.
    /// </summary>
    internal static void UpdateAllOrphans () {
			int rBoucle;
			HN_PermanentDataListItem pPDLI = new ( false , true );
			for ( rBoucle = 0; rBoucle<pPDLI.Count; rBoucle++ )
			{
				VELRANEX_pt_type pType = pPDLI.IDByIndex ( rBoucle );
				if ( pType != VELRANEX_pt_type.VELRANEX_pt_Unused )
					global::Module1.kba ( pType );
			}
		}

    /// <summary>
    /// Returns true only for an OK result; every other way of closing the editor gives false.
    /// </summary>
    [return: MarshalAs ( UnmanagedType.U1 )]
    internal static unsafe bool EditLanguageFormText ( HP_FormLanguageText* pLanguageText ) {
			return new Dlg_WF_RtfEditor ( pLanguageText ).ShowDialog () == DialogResult.OK;
		}
	}
}
