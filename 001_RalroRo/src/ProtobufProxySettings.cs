/*
 * Stores editor build options as public fields of a ProxySettingsBase subclass: Version2 and
 * Version3 toggles, plus a compiler path for Windows and one for OSX.
 */
using UnityEditor;
using UnityEngine;

public class ProtobufProxySettings : ProxySettingsBase<ProtobufProxySettings>
{
    public const string Version2TypeName = "ProtoSerializer";

	public bool Version2 = true;
	public bool Version2Script;
	public bool Version2DLL = true;

	public bool Version3;

	public string WindowsCompilerPath;
	public string OSXCompilerPath;
}
