/*
 * Keeps a pointer to an unmanaged H_StaticsGlobalConfig, handed in at construction and returned
 * unchanged by Config(), next to a dictionary of drawing colours keyed by element name. Each
 * Get/Set pair reads or writes one fixed string key. A setter overwrites any earlier value for its
 * key. A getter whose key was never set returns Color.Empty instead of throwing. The colours and
 * the pointer are independent: colours live only in this object and are never written through the
 * pointer.
 */
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// The statics settings of the program: the kernel's list of the settings per country, and the
/// colours the statics view draws its elements in.
/// </summary>
public class HN_StaticsGlobalConfig
{
	/// <summary>
	/// Keys are the literal strings used in the accessor pairs below. If one half of a pair is
	/// misspelt, its getter reads a key the setter never writes, so that getter keeps returning
	/// Color.Empty.
	/// </summary>
	private readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
	/// <summary>
	/// Stored as given and handed back by Config(). This class never dereferences or frees it, so
	/// the memory behind it must outlive every caller of Config().
	/// </summary>
	private unsafe H_StaticsGlobalConfig* m_pConfig;

	public unsafe HN_StaticsGlobalConfig(H_StaticsGlobalConfig* config)
	{
		// There is no null check, so a null pointer is kept and later returned by Config().
		m_pConfig = config;
	}

	public unsafe H_StaticsGlobalConfig* Config()
	{
		return m_pConfig;
	}

	/// <summary>
	/// TryGetValue avoids a KeyNotFoundException for unset keys. For example, before SetNodeColor
	/// runs, GetNodeColor returns Color.Empty, whose IsEmpty is true, so callers can tell an unset
	/// colour from a set one.
	/// </summary>
	private Color Get(string element)
	{
		return m_Colors.TryGetValue(element, out Color color) ? color : Color.Empty;
	}

	/// <summary>
	/// Each getter and setter in a pair must use the same literal key, since that key is the only
	/// link between them.
	/// </summary>
	public Color GetNodeColor() => Get("Node");
	public void SetNodeColor(Color color) => m_Colors["Node"] = color;
	public Color GetBeamValidColor() => Get("BeamValid");
	public void SetBeamValidColor(Color color) => m_Colors["BeamValid"] = color;
	public Color GetBeamInvalidColor() => Get("BeamInvalid");
	public void SetBeamInvalidColor(Color color) => m_Colors["BeamInvalid"] = color;
	public Color GetBeamNearlyValidColor() => Get("BeamNearlyValid");
	public void SetBeamNearlyValidColor(Color color) => m_Colors["BeamNearlyValid"] = color;
	public Color GetBeamNeutralColor() => Get("BeamNeutral");
	public void SetBeamNeutralColor(Color color) => m_Colors["BeamNeutral"] = color;
	public Color GetPanelSelectedColor() => Get("PanelSelected");
	public void SetPanelSelectedColor(Color color) => m_Colors["PanelSelected"] = color;
	public Color GetPanelUnselectedColor() => Get("PanelUnselected");
	public void SetPanelUnselectedColor(Color color) => m_Colors["PanelUnselected"] = color;
	public Color GetJointFixedInnerRectangleColor() => Get("JointFixedInnerRectangle");
	public void SetJointFixedInnerRectangleColor(Color color) => m_Colors["JointFixedInnerRectangle"] = color;
	public Color GetJointFixedRectanglesColor() => Get("JointFixedRectangles");
	public void SetJointFixedRectanglesColor(Color color) => m_Colors["JointFixedRectangles"] = color;
	public Color GetJointMovableInnerCircleColor() => Get("JointMovableInnerCircle");
	public void SetJointMovableInnerCircleColor(Color color) => m_Colors["JointMovableInnerCircle"] = color;
	public Color GetMovableJointRectangleColor() => Get("MovableJointRectangle");
	public void SetMovableJointRectangleColor(Color color) => m_Colors["MovableJointRectangle"] = color;
	public Color GetSupportMovableCirclesColor() => Get("SupportMovableCircles");
	public void SetSupportMovableCirclesColor(Color color) => m_Colors["SupportMovableCircles"] = color;
	public Color GetMovableSupportRectangleColor() => Get("MovableSupportRectangle");
	public void SetMovableSupportRectangleColor(Color color) => m_Colors["MovableSupportRectangle"] = color;
	public Color GetMovableSupportTriangleColor() => Get("MovableSupportTriangle");
	public void SetMovableSupportTriangleColor(Color color) => m_Colors["MovableSupportTriangle"] = color;
	public Color GetMovableSupportTopColor() => Get("MovableSupportTop");
	public void SetMovableSupportTopColor(Color color) => m_Colors["MovableSupportTop"] = color;
	public Color GetFixedSupportRectangleColor() => Get("FixedSupportRectangle");
	public void SetFixedSupportRectangleColor(Color color) => m_Colors["FixedSupportRectangle"] = color;
	public Color GetFixedSupportTriangleColor() => Get("FixedSupportTriangle");
	public void SetFixedSupportTriangleColor(Color color) => m_Colors["FixedSupportTriangle"] = color;
	public Color GetFixedSupportTopColor() => Get("FixedSupportTop");
	public void SetFixedSupportTopColor(Color color) => m_Colors["FixedSupportTop"] = color;
	public Color GetPointLoadBackColor() => Get("PointLoadBack");
	public void SetPointLoadBackColor(Color color) => m_Colors["PointLoadBack"] = color;
	public Color GetPointLoadPeakColor() => Get("PointLoadPeak");
	public void SetPointLoadPeakColor(Color color) => m_Colors["PointLoadPeak"] = color;
	public Color GetLineLoadArrowBackColor() => Get("LineLoadArrowBack");
	public void SetLineLoadArrowBackColor(Color color) => m_Colors["LineLoadArrowBack"] = color;
	public Color GetLineLoadArrowPeakColor() => Get("LineLoadArrowPeak");
	public void SetLineLoadArrowPeakColor(Color color) => m_Colors["LineLoadArrowPeak"] = color;
	public Color GetLineLoadBackColor() => Get("LineLoadBack");
	public void SetLineLoadBackColor(Color color) => m_Colors["LineLoadBack"] = color;
}
