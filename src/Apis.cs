/*
 * Holds public static string settings whose built-in values can be overridden from the
 * application's appSettings. The static constructor runs once, before the type is first used, and
 * replaces each field whose name matches a configured key.
 */
namespace RenleTia
{
	using System.Configuration;
	using System.Reflection;
	using System.Runtime.CompilerServices;

	public class Apis
	{
		/// <summary>
		/// An appSettings key named after a field replaces that field's value.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static Apis()
		{
			// GetFields with no arguments returns the public fields. Field initializers run before
			// this constructor body, so the literals below act as defaults that a configured value
			// overwrites.
			foreach (FieldInfo field in typeof(Apis).GetFields())
			{
				string value = ConfigurationManager.AppSettings[field.Name];
				// A missing key yields null and the field keeps its default. An empty configured
				// value still replaces it.
				if (value != null)
				{
					field.SetValue(null, value);
				}
			}
		}

		public static string COOKIE_START = "50qO2Elq4DgUgvTwwWd4b8U56iwNmY2P5lEAnkovWUZoHnG4XA==";
		public static string XG_TT = "Vq+yWfW7x52Ps5va8Z+9d4qA9CdyW6Oo70cSAjH6LVcZbOjMHg==";
		public static string DY_URL = "/B9UpiyQzR58DmgnGHFQe11ZCkUVIeJYImh53v3t5nsWq3h3OSxtXHg==";
		public static string WB_URL = "x8xnD2vbrcu0krytBf8L31vwGHo1cmeyZG8ZfB0G110E40NzWnp/EQ==";
		public static string KS_URL = "t/lSiHv5SPgLRqmqPwfrP0ocDCqfcy1SmqyNy9OkX0uqE09IduoGeA==";
		public static string WS_URL = "yXIMCW93Ec/hc1AEeWyYqt/rLd3He9p5iXH2S1oErR7tnmfN5MWO5g==";
		public static string HS_URL = "I+zM8iNq5fFycNpKJPjl2RpC9xIH+5jtjYWLAyLn2BOG+Z398vSukw==";
		public static string YK_URL = "cXE2pBxSkuKRHK/ksVXp5FZKRi8f6H8FyLGzl0e4JkT76TfXGX1IIg==";
		public static string MM_URL = "Yz39B1P52guRD1XqDfykxQ+XJ1s4lkW+iJyNfLCl2Tm86CcJes/npQ==";
		public static string XX_URL = "mImkURZuuWELyueix0KO3y/9UmvC6uiN3y7gfJa2EYmEf7UpgGw+7Q==";
		public static string MP_URL = "W6rI3b/3IpjbymPzUqMgL1TmjeJixEGFVbwxOCC1O3sZToTi订阅jg==";
	}
}
