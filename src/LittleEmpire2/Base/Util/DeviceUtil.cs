/*
 * Answers questions about screen shape, device model and shader level. Each answer is computed
 * once and kept in a pair of static fields: the cached value and a flag marking it as set. Because
 * of this caching, later changes to screen size or orientation are not reflected.
 */
using System;
using UnityEngine;

namespace LittleEmpire2.Base.Util
{
	public static class DeviceUtil
	{
		public static bool Is_iPadWidthHeightRatioOrNarrower()
		{
			if (!DeviceUtil.is_iPadWidthHeightRatioOrNarrowerInitialized)
			{
				// Cross-multiplying compares width/height with 1024/768 without floating point.
				// For example, 1024x768 gives 786432 <= 786432, which is true. 1136x640 gives
				// 872448 > 655360, which is false.
				DeviceUtil.is_iPadWidthHeightRatioOrNarrower = (Screen.width * 768 <= Screen.height * 1024);
				DeviceUtil.is_iPadWidthHeightRatioOrNarrowerInitialized = true;
			}
			return DeviceUtil.is_iPadWidthHeightRatioOrNarrower;
		}

		private static bool is_iPadWidthHeightRatioOrNarrower;

		private static bool is_iPadWidthHeightRatioOrNarrowerInitialized;

		public static bool IsNarrowPad()
		{
			if (!DeviceUtil.isNarrowPadInitialized)
			{
				// This is the same test against the ratio 2048/1440. A 2048x1536 screen gives
				// 2949120 <= 3145728, which is true.
				DeviceUtil.isNarrowPad = (Screen.width * 1440 <= Screen.height * 2048);
				DeviceUtil.isNarrowPadInitialized = true;
			}
			return DeviceUtil.isNarrowPad;
		}

		private static bool isNarrowPad;

		private static bool isNarrowPadInitialized;

		public static bool IsUILabelMissingTextDevice()
		{
			if (!DeviceUtil.isUILabelMissingTextDeviceInitialized)
			{
				// Matching is by prefix, so any model string that begins with one of these three
				// names counts.
				DeviceUtil.isUILabelMissingTextDevice = (SystemInfo.deviceModel.StartsWith("Xiaomi MI 2") || SystemInfo.deviceModel.StartsWith("Xiaomi MI 1") || SystemInfo.deviceModel.StartsWith("Xiaomi MI-ONE"));
				DeviceUtil.isUILabelMissingTextDeviceInitialized = true;
			}
			return DeviceUtil.isUILabelMissingTextDevice;
		}

		private static bool isUILabelMissingTextDevice;

		private static bool isUILabelMissingTextDeviceInitialized;

		public static bool IsShaderModel3OrAbove()
		{
			if (!DeviceUtil.isShaderModel3OrAboveInitialized)
			{
				// Unity reports the shader level as the model times ten, so 30 means shader model
				// 3.0.
				DeviceUtil.isShaderModel3OrAbove = (SystemInfo.graphicsShaderLevel >= 30);
				DeviceUtil.isShaderModel3OrAboveInitialized = true;
			}
			return DeviceUtil.isShaderModel3OrAbove;
		}

		private static bool isShaderModel3OrAbove;

		private static bool isShaderModel3OrAboveInitialized;

		public static bool Is_iPhone6Stage_iOSDevice()
		{
			// Returns false on every device and does not touch the cache fields below.
			return false;
		}

		private static bool is_iPhone6Stage_iOSDevice;

		private static bool is_iPhone6Stage_iOSDeviceInitialized;
	}
}
