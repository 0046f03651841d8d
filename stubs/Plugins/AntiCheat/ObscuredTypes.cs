// Stands in for Anti-Cheat Toolkit's obscured types and ObscuredPrefs: each value is held as it is, prefs are stored through PlayerPrefs.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public struct ObscuredInt
	{
		private int value;

		private ObscuredInt(int value)
		{
			this.value = value;
		}

		// The value is not hidden here, so a new key changes nothing.
		public static void SetNewCryptoKey(int newKey)
		{
		}

		public override string ToString()
		{
			return value.ToString();
		}

		public static implicit operator ObscuredInt(int value)
		{
			return new ObscuredInt(value);
		}

		public static implicit operator int(ObscuredInt value)
		{
			return value.value;
		}

		public static ObscuredInt operator ++(ObscuredInt input)
		{
			return input.value + 1;
		}

		public static ObscuredInt operator --(ObscuredInt input)
		{
			return input.value - 1;
		}
	}

	public struct ObscuredFloat
	{
		private float value;

		private ObscuredFloat(float value)
		{
			this.value = value;
		}

		public static void SetNewCryptoKey(int newKey)
		{
		}

		public override string ToString()
		{
			return value.ToString();
		}

		public static implicit operator ObscuredFloat(float value)
		{
			return new ObscuredFloat(value);
		}

		public static implicit operator float(ObscuredFloat value)
		{
			return value.value;
		}
	}

	public struct ObscuredBool
	{
		private bool value;

		private ObscuredBool(bool value)
		{
			this.value = value;
		}

		public static void SetNewCryptoKey(byte newKey)
		{
		}

		public static implicit operator ObscuredBool(bool value)
		{
			return new ObscuredBool(value);
		}

		public static implicit operator bool(ObscuredBool value)
		{
			return value.value;
		}
	}

	public sealed class ObscuredString
	{
		private string value;

		private ObscuredString(string value)
		{
			this.value = value;
		}

		public static void SetNewCryptoKey(string newKey)
		{
		}

		public static implicit operator ObscuredString(string value)
		{
			return value == null ? null : new ObscuredString(value);
		}

		public static implicit operator string(ObscuredString value)
		{
			return value == null ? null : value.value;
		}
	}

	public static class ObscuredPrefs
	{
		// Prefs are kept as they are, so no alteration is ever seen and this is never called.
		public static Action onAlterationDetected;

		public static int GetInt(string key, int defaultValue)
		{
			return PlayerPrefs.GetInt(key, defaultValue);
		}

		public static string GetString(string key, string defaultValue)
		{
			return PlayerPrefs.GetString(key, defaultValue);
		}

		public static void SetInt(string key, int value)
		{
			PlayerPrefs.SetInt(key, value);
		}

		public static void SetString(string key, string value)
		{
			PlayerPrefs.SetString(key, value);
		}
	}
}
