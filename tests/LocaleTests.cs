/*
 * For each language and Chinese variant, checks that after Start, Locale holds the expected
 * credits title and every public static string field of Locale is filled.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class LocaleTests : Scene
	{
		[Theory]
		[InlineData(SystemLanguage.English, 0, "Credits")]
		[InlineData(SystemLanguage.Japanese, 0, "クレジット")]
		[InlineData(SystemLanguage.Chinese, 1, "製作組")]
		[InlineData(SystemLanguage.Chinese, 2, "制作组")]
		public void EveryStringIsSetInEachLanguage(SystemLanguage language, int chineseVariant, string credits)
		{
			// Variant 0 leaves the chineseTSswitch key unset.
			if (chineseVariant != 0)
				PlayerPrefs.SetInt("chineseTSswitch", chineseVariant);
			Start(language, 0.1f);
			Assert.Equal(credits, Locale.credits);
			Assert.All(typeof(Locale).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(string)), field => Assert.False(string.IsNullOrEmpty((string)field.GetValue(null)), field.Name));
		}
	}
}
