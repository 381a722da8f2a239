/*
 * Builds the app's quiz catalogue once, by reflection, and serves it through static lookups. Each
 * type in the assembly that defines PCLMath.Fraction and implements IQuizGroup is created with its
 * parameterless constructor and turned into a SampleDataGroup. Each quiz that group returns
 * becomes a SampleDataItem inside it. One static SampleDataSource holds the groups, and every
 * public lookup first awaits the lazy load, so callers need no setup call. Items keep the quiz
 * group's TypeInfo and key, which ItemDetailPage later uses to create the group again and find the
 * matching quiz.
 */
using QuizInfrastructure;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Collections.ObjectModel;

namespace QMath.Data
{
    /// <summary>
    /// An observable list of quiz items plus the group's display data; Hardness is a string, and
    /// GetGroupsAsync sorts groups by it.
    /// </summary>
    public class SampleDataGroup : ObservableCollection<SampleDataItem>
    {
        public SampleDataGroup(String uniqueId, String title, String subtitle, String imagePath, String description, string hardness)
        {
            this.UniqueId = uniqueId;
            this.GTitle = title;
            this.Subtitle = subtitle;
            this.Description = description; 
            this.ImagePath = imagePath;
            this.Hardness = hardness;
        }

        public String UniqueId { get; private set; }
        public String GTitle { get; private set; }
        public String Subtitle { get; private set; }
        public String Description { get; private set; }
        public String ImagePath { get; set; }

        public string Hardness { get; set; }

        /// <summary>
        /// Returns GTitle, so anything that formats the group as text shows its title.
        /// </summary>
        public override string ToString()
        {
            return this.GTitle;
        }
    }
    public class SampleDataItem
    {
        /// <summary>
        /// ItemImagePath starts as a copy of imagePath; container is the type that produced the
        /// quiz and key identifies the quiz within it.
        /// </summary>
        public SampleDataItem(String uniqueId, String title, String subtitle, String imagePath, String description, String content, String key, System.Reflection.TypeInfo container, List<NStatementModel> collection, string hardness)
        {
            this.UniqueId = uniqueId;
            this.Title = title;
            this.Subtitle = subtitle;
            this.Description = description;
            this.ImagePath = imagePath;
            this.ItemImagePath = imagePath;
            this.Content = content;
            this.Key = key;
            this.Container = container;
            this.Collection = collection;
            this.Hardness = hardness;
        }

        public String UniqueId { get; private set; }
        public String Title { get; private set; }
        public String Subtitle { get; private set; }
        public String Description { get; private set; }
        public String ImagePath { get; set; }
        public String ItemImagePath { get; set; }
        public String Content { get; private set; }
        public String Key { get; private set; }
        public String Hardness { get; private set; }
        public System.Reflection.TypeInfo Container { get; private set; }
        public List<NStatementModel> Collection { get; set; }
        public override string ToString()
        {
            return this.Title;
        }
    }

    
    public sealed class SampleDataSource
    {
        /// <summary>
        /// The shared instance behind the static methods; once loaded, its groups persist for the
        /// life of the process.
        /// </summary>
        private static SampleDataSource _sampleDataSource = new SampleDataSource();

        private ObservableCollection<SampleDataGroup> _groups = new ObservableCollection<SampleDataGroup>();
        public ObservableCollection<SampleDataGroup> Groups
        {
            get { return this._groups; }
        }

        public static async Task<IEnumerable<SampleDataGroup>> GetGroupsAsync()
        {
            await _sampleDataSource.GetSampleDataAsync();
            // Orders by the Hardness string, so values compare as text: "10" sorts before "2".
            return (from x in _sampleDataSource.Groups 
                    orderby x.Hardness 
                    select x);
        }

        public static async Task<SampleDataGroup> GetGroupAsync(string uniqueId)
        {
            await _sampleDataSource.GetSampleDataAsync();
            // Simple linear search is acceptable for small data sets
            var matches = _sampleDataSource.Groups.Where((group) => group.UniqueId.Equals(uniqueId));
            // Returns null both when no group has the id and when several groups share it.
            if (matches.Count() == 1) return matches.First();
            return null;
        }

        public static async Task<SampleDataItem> GetItemAsync(string uniqueId)
        {
            await _sampleDataSource.GetSampleDataAsync();
            // Simple linear search is acceptable for small data sets
            var matches = _sampleDataSource.Groups.SelectMany((group) => group).Where((item) => item.UniqueId.Equals(uniqueId));
            // Searches the items of all groups; as with groups, a missing or duplicated id yields
            // null.
            if (matches.Count() == 1) return matches.First();
            return null;
        }

        private async Task GetSampleDataAsync()
        {
            // Loads only while the collection is empty, so later calls reuse the groups already
            // built.
            if (this._groups.Count != 0) return;

			// Scans the defined types of the assembly that holds PCLMath.Fraction; the Fraction
			// instance is created only to reach that assembly.
			IEnumerable<System.Reflection.TypeInfo> types = from t in new PCLMath.Fraction(1, 1, 0, 1).GetType().GetTypeInfo().Assembly.DefinedTypes
                                                          where t.ImplementedInterfaces.Any(i => i == typeof(IQuizGroup))
                                                          select t;
            foreach (var item in types)
            {
                // Needs a public parameterless constructor; a type without one makes Activator
                // throw and stops the load.
                IQuizGroup qg = (IQuizGroup)Activator.CreateInstance(item.AsType());
                SampleDataGroup group = new SampleDataGroup(qg.GetUniqueId(), qg.GetTitle(), "", qg.GetImagePath(), qg.GetDescription(), qg.GetHardness());
                foreach (var subqg in qg.GetQuizes())
                {
                    // Subtitle and Content are empty and Collection is null; the group's TypeInfo
                    // is stored as Container so the quiz can be rebuilt later.
                    group.Add(new SampleDataItem(subqg.GetUniqueId(), subqg.GetTitle(), "", subqg.GetImagePath(), subqg.GetDescription(), "", subqg.GetKey(), item, null, subqg.GetHardness()));
                }
                this.Groups.Add(group);

                // Yields after each group, so the load does not run every group in one synchronous
                // stretch.
                await Task.Delay(1);
            }
        }
    }
}
