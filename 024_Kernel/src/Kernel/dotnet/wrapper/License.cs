/*
 * Exposes the current license to the context-property system. The class holds no state: every
 * getter asks H_LicenseManager_GetInstance for the manager and H_LicenseManager_GetCurrentLicense
 * for the license on each read. Values therefore follow whichever license is current at that
 * moment.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet.wrapper
{
	[ContextClass(TranslateID = 161, DefaultLabel = "License")]
	public partial class License
	{
		public License()
		{
		}

		[ContextProperty(TranslateID = 462, DefaultLabel = "Is automatically renewed?")]
		public unsafe bool IsAutomaticallyRenewed
		{
			// MarshalAs U1 treats the bool as a one-byte value across the interop boundary.
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return H_License_Property1(H_LicenseManager_GetCurrentLicense(H_LicenseManager_GetInstance()));
			}
		}

		[ContextProperty(TranslateID = 463, DefaultLabel = "Is special?")]
		public unsafe bool IsSpecial
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return H_License_Property2(H_LicenseManager_GetCurrentLicense(H_LicenseManager_GetInstance()));
			}
		}

		[ContextProperty(TranslateID = 464, DefaultLabel = "Is offline?")]
		public unsafe bool IsOffline
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return H_License_Property6(H_LicenseManager_GetCurrentLicense(H_LicenseManager_GetInstance()));
			}
		}

		[ContextProperty(TranslateID = 465, DefaultLabel = "Available seats")]
		public unsafe int AvailableSeats
		{
			get
			{
				// The native seat count is cast to int before it is returned.
				return (int)H_License_Property7(H_LicenseManager_GetCurrentLicense(H_LicenseManager_GetInstance()));
			}
		}
	}
}
