// Stand-in for Unity's SystemInfo: describes this machine with no graphics device.
using System;
using System.Runtime.InteropServices;
using UnityEngine.Rendering;

namespace UnityEngine
{
	public sealed class SystemInfo
	{
		private SystemInfo()
		{
		}

		public static string operatingSystem
		{
			get
			{
				return RuntimeInformation.OSDescription;
			}
		}

		public static string deviceModel
		{
			get
			{
				return "PC";
			}
		}

		public static string deviceName
		{
			get
			{
				return Environment.MachineName;
			}
		}

		public static DeviceType deviceType
		{
			get
			{
				return DeviceType.Desktop;
			}
		}

		public static int processorCount
		{
			get
			{
				return Environment.ProcessorCount;
			}
		}

		/// <summary>
		/// Always 0 here, where Unity reports the processor frequency in MHz.
		/// </summary>
		public static int processorFrequency
		{
			get
			{
				return 0;
			}
		}

		public static string processorType
		{
			get
			{
				return RuntimeInformation.ProcessArchitecture.ToString();
			}
		}

		public static int graphicsDeviceID
		{
			get
			{
				return 0;
			}
		}

		public static string graphicsDeviceName
		{
			get
			{
				return "Null Device";
			}
		}

		public static GraphicsDeviceType graphicsDeviceType
		{
			get
			{
				return GraphicsDeviceType.Null;
			}
		}

		public static string graphicsDeviceVersion
		{
			get
			{
				return "NULL 1.0 [1.0]";
			}
		}

		/// <summary>
		/// Always 0 here, where Unity reports video memory in megabytes.
		/// </summary>
		public static int graphicsMemorySize
		{
			get
			{
				return 0;
			}
		}

		public static bool graphicsMultiThreaded
		{
			get
			{
				return false;
			}
		}

		public static int graphicsShaderLevel
		{
			get
			{
				return 0;
			}
		}

		// The uncompressed formats, all that the stand-in declares, are supported.
		public static bool SupportsTextureFormat(TextureFormat format)
		{
			return true;
		}
	}
}
