using Xamarin.Forms;


namespace QMath
{
    /// <summary>
    /// Root is a NavigationPage so the detail page can be pushed over the topic list.
    /// </summary>
    public class App : Application
    {
        public App()
        {
            // The root page of your application
            MainPage = new NavigationPage(new GroupedItemsPage());
        }

        protected override void OnStart()
        {
            // Handle when your app starts
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
    /// <summary>
    /// Platform projects supply this through DependencyService; TranslateExtension and Localize
    /// fail if none is registered.
    /// </summary>
    public interface ILocalize
    {
        System.Globalization.CultureInfo GetCurrentCultureInfo();
        void SetLocale();
    }

}
