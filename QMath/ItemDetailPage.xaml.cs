/*
 * Shows one quiz as a worksheet of questions, takes typed answers and marks each one right or
 * wrong. On each appearance the page creates the quiz group type again from the item's Container.
 * It takes the quiz whose key matches and fills the shared problemsSheet collection with that
 * quiz's questions. The Check button walks the collection and sets AnswerQuality to "V" or "X" per
 * statement, comparing text answers, single fractions or pairs of fractions, depending on which
 * answer field the statement carries. The New Set toolbar item asks for confirmation and then
 * rebuilds the sheet.
 */
using QMath.Data;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PCLMath;
using QuizInfrastructure;

namespace QMath
{
    public partial class ItemDetailPage : ContentPage
    {
        private readonly SampleDataItem dItem;
        /// <summary>
        /// Created on the first GenerateNewSet and cleared, not replaced, on later calls.
        /// </summary>
        private ObservableCollection<StatementModel> problemsSheet;
        public ItemDetailPage(SampleDataItem item)
        {
            InitializeComponent();
            dItem = item;
            Infra.OS = "a";
            btnCheck.Clicked += BtnCheck_Clicked;
            lbProblemsSheet.ItemSelected += LbProblemsSheet_ItemSelected;
            Title = item.Title;
            btnCheck.Text = AppResources.txtCheck;
        }

        private void OnBCChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Clears the selection right away, so tapping a row does not leave it highlighted.
        /// </summary>
        void LbProblemsSheet_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            ((ListView)sender).SelectedItem = null;
        }
        /// <summary>
        /// A statement may carry Answer, FractionAnswer and MultiFracAnswer; each one present is
        /// checked in turn, so a later check overwrites an earlier AnswerQuality.
        /// </summary>
        void BtnCheck_Clicked(object sender, EventArgs e)
        {
            Comparison<Fraction> compare = FractionService.CompareFrac;
            foreach (StatementModel item in problemsSheet)
            {
                if (!string.IsNullOrEmpty(item.Answer))
                {
                    // Text answers match only when they are equal after trimming both sides; case
                    // and inner spaces count.
                    if (item.Try.Trim() != item.Answer.Trim())
                    {
                        item.AnswerQuality = "X";
                    }
                    else
                    {
                        item.AnswerQuality = "V";
                    }
                }

                if (!string.IsNullOrEmpty(item.FractionAnswer))
                {
                    // Expects a JSON array whose first element has a "frac" object with Sign,
                    // Whole, Numerator and Denominator fields.
                    JArray json = JsonConvert.DeserializeObject(item.FractionAnswer) as JArray;
                    JObject obj = json[0].Value<JObject>("frac");

                    Fraction checkFraction = new Fraction((long)obj["Sign"], (long)obj["Whole"], (long)obj["Numerator"], (long)obj["Denominator"]);
                    Fraction tryFraction = null;
                    try
                    {
                        // Marked wrong up front, so empty input or a parse failure below leaves
                        // "X"; continue then skips the remaining checks for this statement.
                        item.AnswerQuality = "X";
                        long whole = 0;
                        long num;
                        long denom;
                        // With numerator and denominator both empty, the entry is read as a whole
                        // number only; otherwise all three boxes form a mixed number.
                        if (string.IsNullOrEmpty(item.D.Trim()) && string.IsNullOrEmpty(item.N.Trim()))
                        {
                            if (string.IsNullOrEmpty(item.W.Trim()))
                            {
                                continue;
                            }

                            num = 0;
                            denom = 1;
                            if (Infra.IsDecimalNumeric(item.W.Trim()))
                            {
                                // Commas become points and parsing uses the invariant culture, so
                                // "2,5" and "2.5" both give 2.5 before the cast to Fraction.
                                tryFraction = (Fraction)decimal.Parse(item.W.Trim().Replace(',', '.'), System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                whole = long.Parse(item.W.Trim());
                                // For "-3" this builds sign -1, whole 3, numerator 0, denominator
                                // 1.
                                tryFraction = new Fraction(Math.Sign(whole), Math.Abs(whole), num, denom);
                            }
                        }
                        else
                        {
                            // A non-numeric N or D, or only one of the two filled, makes
                            // long.Parse throw, and the catch keeps the "X".
                            num = long.Parse(item.N.Trim());
                            denom = long.Parse(item.D.Trim());

                            if (!string.IsNullOrEmpty(item.W.Trim()))
                            {
                                whole = long.Parse(item.W.Trim());
                            }

                            // The sign comes from the whole part only, so with W empty or "0" the
                            // sign is 0; W "-2", N "1", D "3" gives sign -1, whole 2 and 1/3.
                            tryFraction = new Fraction(Math.Sign(whole), Math.Abs(whole), num, denom);
                        }

                    }
                    catch
                    {
                        continue;
                    }
                    
                    if (tryFraction.EqualsTo(checkFraction))
                    {
                        item.AnswerQuality = "V";
                    }
                }
                if (!string.IsNullOrEmpty(item.MultiFracAnswer))
                {
                    bool allMatch = true;
                    // The code reads the first two expected fractions by index, so this list must
                    // hold at least two.
                    List<Fraction> resFractions = JsonConvert.DeserializeObject<List<Fraction>>(item.MultiFracAnswer);
                    List<Fraction> tryList = new List<Fraction>();
                    Fraction fr1 = FractionService.FractionValue(item.W1, item.D1, item.N1);
                    Fraction fr2 = FractionService.FractionValue(item.W2, item.D2, item.N2);

                    // For equal expected fractions: if either entry is missing (FractionValue
                    // returned null), one matching entry is enough; otherwise both entries must
                    // match.
                    if (resFractions[0].EqualsTo(resFractions[1]))
                    {
                        if (fr1 == null || fr2 == null)
                        {
                            if (resFractions[0].EqualsTo(fr1) || resFractions[0].EqualsTo(fr2))
                            {
                                item.AnswerQuality = "V";
                            }
                            else
                            {
                                item.AnswerQuality = "X";
                            }
                        }
                        else if (fr1.EqualsTo(resFractions[0]) && fr2.EqualsTo(resFractions[0]))
                        {
                            item.AnswerQuality = "V";
                        }
                        else
                        {
                            item.AnswerQuality = "X";
                        }
                    }
                    else
                    {

                        // Distinct expected fractions need both entries to pass IsValidFraction.
                        if (!FractionService.IsValidFraction(item.W1, item.D1, item.N1) || !FractionService.IsValidFraction(item.W2, item.D2, item.N2))
                        {
                            item.AnswerQuality = "X";
                        }
                        else
                        {
                            tryList.Add(fr1); tryList.Add(fr2);
                            // tryList always holds two fractions, so an expected list of any other
                            // length is marked wrong.
                            if (resFractions.Count != tryList.Count)
                            {
                                item.AnswerQuality = "X";
                            }
                            else
                            {
                                // Both lists are sorted with CompareFrac so entries can come in
                                // either order: expected [1/2, 1/3] and entered 1/3 then 1/2 sort
                                // alike and match.
                                resFractions.Sort(compare); tryList.Sort(compare);
                                for (int i = 0; i < resFractions.Count; i++)
                                {
                                    if (!resFractions[i].EqualsTo(tryList[i]))
                                    {
                                        item.AnswerQuality = "X";
                                        allMatch = false;
                                        break;
                                    }
                                }
                                // allMatch is reset so the next statement starts from true.
                                item.AnswerQuality = allMatch == false ? "X" : "V";
                                allMatch = true;
                            }
                        }
                    }
                }
            }

            // Assigns the checked collection to the list again after every statement is marked.
            lbProblemsSheet.ItemsSource = problemsSheet;
        }

        /// <summary>
        /// Reuses the existing collection when there is one, so problemsSheet stays the same object
        /// across new sets.
        /// </summary>
        private void GenerateNewSet()
        {
            if (problemsSheet != null)
            {
                problemsSheet.Clear();
            }
            else
            {
                problemsSheet = new ObservableCollection<StatementModel>();
            }

            // Creates a fresh instance of the stored group type and takes the first quiz with the
            // item's key; First throws if no quiz has that key.
            var item = (from z in ((IQuizGroup)Activator.CreateInstance(dItem.Container.AsType())).GetQuizes()
                        where z.GetKey() == dItem.Key
                        select z).First();
            
            
            foreach (var itemX in item.GetQuestions())
            {
                problemsSheet.Add(itemX);
            }

            txtTaskDesc.Text = item.GetTaskDescription();
            lbProblemsSheet.ItemsSource = problemsSheet;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            
            // Runs on every appearance, so returning to this page replaces the current sheet and
            // any typed answers.
            GenerateNewSet();
            // Added on the first appearance only, so the page keeps one New Set button.
            if (ToolbarItems.Count == 0)
                ToolbarItems.Add(new ToolbarItem(AppResources.txtNewSet, "", DoNewSet));
        }
        private async void DoNewSet()
        {
            bool answer = await DisplayAlert(AppResources.ResourceManager.GetString("txtConfirm"), AppResources.ResourceManager.GetString("txtNewWorksheet"), AppResources.ResourceManager.GetString("txtYes"), AppResources.ResourceManager.GetString("txtNo"));
            // Declining leaves the current sheet and answers untouched.
            if (!answer)
            {
                return;
            }
            
            // Detaches the list while the sheet is cleared and refilled; GenerateNewSet assigns it
            // back at the end.
            lbProblemsSheet.ItemsSource = null;
            GenerateNewSet();
            // Scrolls to the first question, so this needs the new set to hold at least one.
            lbProblemsSheet.ScrollTo(problemsSheet[0], ScrollToPosition.Start, true);

        }
    }
}
