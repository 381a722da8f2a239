/*
 * XAML markup extension that replaces its Text key with the matching AppResources string, falling
 * back to the key itself when no string exists.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QMath
{
    [ContentProperty("Text")]

	public class TranslateExtension : IMarkupExtension
	{
		readonly CultureInfo ci;
		const string ResourceId = "QMath.Resx.AppResources";



		public TranslateExtension()
		{
			ci = DependencyService.Get<ILocalize> ().GetCurrentCultureInfo ();
		}

		public string Text { get; set; }


		public object ProvideValue(IServiceProvider serviceProvider)
		{
			// A null key yields an empty string, so the target property never receives null.
			if (Text == null){
				return "";
			}

			ResourceManager resmgr = new ResourceManager (ResourceId,typeof(TranslateExtension).GetTypeInfo().Assembly);

			// Looks up via AppResources.ResourceManager with no explicit culture, so the current
			// UI culture decides the language.
			var translation = AppResources.ResourceManager.GetString (Text);

			if (translation == null) {
				translation = Text;
			}

			return translation;

		}

	}

}
