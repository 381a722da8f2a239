/*
 * Looks up strings in the QMath.Resx.AppResources resources, using the culture that the platform's
 * ILocalize service reports.
 */
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Resources;

using Xamarin.Forms;

namespace QMath
{
	public class Localize
	{
		static readonly CultureInfo ci;
		/// <summary>
		/// The culture is read once, on first use of the class, so later locale changes are not
		/// picked up.
		/// </summary>
		static Localize ()
		{
			ci = DependencyService.Get<ILocalize> ().GetCurrentCultureInfo ();

		}
		public static string GetString(string key ,string comment){
			ResourceManager resmgr = new ResourceManager ("QMath.Resx.AppResources",typeof(Localize).GetTypeInfo().Assembly);
			return resmgr.GetString (key, ci);
		}

	}
}
