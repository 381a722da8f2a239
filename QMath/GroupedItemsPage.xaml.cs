/*
 * Start page that lists the quiz groups from SampleDataSource and opens an ItemDetailPage for a
 * tapped quiz item.
 */
using QMath.Data;
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace QMath
{
    public partial class GroupedItemsPage : ContentPage
    {
        public GroupedItemsPage()
        {
            InitializeComponent();

            Appearing += GroupedItemsPage_Appearing;

            GroupsListView.ItemSelected += GroupsListView_ItemSelected;
            GroupsListView.ItemTapped += GroupsListView_ItemTapped;
            Title = "Math Extreme GP";
        }

        async void GroupsListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Casts the tapped object to SampleDataItem, so the tapped rows must be items, not
            // groups.
            var dataItem = (SampleDataItem)e.Item;

            await Navigation.PushAsync(new ItemDetailPage(dataItem));
        }
        
        private readonly ObservableCollection<SampleDataGroup> groupsList = new ObservableCollection<SampleDataGroup>();

        void GroupsListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            
        }

        async void GroupedItemsPage_Appearing(object sender, EventArgs e)
        {
            // Runs on every appearance; after the first load, the data source returns the cached
            // groups again.
            GroupsListView.ItemsSource = await SampleDataSource.GetGroupsAsync();
        }
    }
}
