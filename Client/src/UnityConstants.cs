/*
 * Shared UI colors, a pause after item clicks, and audio source names, held as static readonly
 * fields that are set once, when the class is first used.
 */
using UnityEngine;

public class UnityConstants
{
	public static readonly Color StandardBtnColor = new Color(0.306f, 0.38f, 0.475f);
	public static readonly Color HeaderTxtColor = new Color(0.933f, 0.753f, 0.004f);
	public static readonly Color ActiveMenuBtnColor = new Color(0.784f, 0.784f, 0.784f, 1f);

	/// <summary>
	/// These colors are built from hex strings by the ParseColor extension.
	/// </summary>
	public static readonly Color GreenIconColor = ("69C06C").ParseColor();
	public static readonly Color RedIconColor = ("FF3737").ParseColor();
	public static readonly Color OrangeColor = ("FFAA00").ParseColor();

	public static readonly float PauseAfterItemClick = 0.4f;
	public static readonly string OpenWinFXAudioSource = "OpenWinFXAudioSource";
	public static readonly string CloseWinAudioSource = "CloseWinAudioSource";
}
