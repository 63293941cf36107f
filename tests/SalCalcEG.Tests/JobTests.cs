using Android;
using Android.Content;
using Android.Widget;
using Xunit;

namespace SalCalcEG.Tests
{
    /// <summary>
    /// Calculate types the amount and taps the button1 menu item. Text, Shown and Say read a
    /// widget's text, its visibility, or a resource string.
    /// </summary>
    public class JobTests : PhoneTest
    {
        [Theory]
        [InlineData("2019", "678.20", "1,300.08", "1,978.28", "8,021.73", "1,403.80", "1,670.00")]
        [InlineData("2020", "770.00", "1,282.66", "2,052.66", "7,947.34", "1,312.50", "7,000.00")]
        [InlineData("7-2020", "770.00", "1,039.75", "1,809.75", "8,190.25", "1,312.50", "7,000.00")]
        [InlineData("2021", "891.00", "1,015.42", "1,906.42", "8,093.58", "1,518.75", "8,100.00")]
        public void NetFromGrossShowsTheYearsResults(string year, string share, string tax, string deductions, string net, string employer, string insured)
        {
            // The year spinner changes both the tax rules and the insured wage prefilled in the
            // form before calculating.
            Device.Select("sp_years", year);
            Calculate("10000");

            Assert.IsType<ShowRes>(Device.Top);
            // Each id is read in the order of the expected values. The 2021 row adds up: a share
            // of 891.00 (11% of 8,100) plus 1,015.42 tax gives 1,906.42 deductions, and 10,000
            // less that is 8,093.58.
            Assert.Equal(new[] { "10,000.00", share, tax, deductions, net, employer, insured },
                new[] { "txtGrossSalSource", "txt_Workers_Sharesource", "txt_MonthlytaxSource", "txt_deductionSource", "txt_Net_salSource", "TxtEmployerssharesource", "TxtChange" }.Select(Text));
        }

        [Fact]
        public void ExemptionsAboveTheAmountCountAsTheAmountAndExtraDeductionsAreTaken()
        {
            // Exemptions of 20,000 exceed the 10,000 amount, so they are stored as 10,000 and no
            // tax is left. The 500 goes on top of the 678.20 share, giving 1,178.20 in deductions.
            Device.Type("Text_Legal", "20000");
            Device.Type("Text_Prof_Tax", "500");
            Calculate("10000");

            Assert.Equal(10000, Class_calc.calc.Legal_exemptions);
            Assert.Equal("0.00", Text("txt_MonthlytaxSource"));
            Assert.Equal("1,178.20", Text("txt_deductionSource"));
            Assert.Equal("8,821.80", Text("txt_Net_salSource"));
        }

        [Fact]
        public void GrossFromNetShowsTheGrossWhoseNetIsTheAmount()
        {
            // In gross mode the typed amount is the wanted net, so the gross shown must be above
            // it.
            Device.Tap("radioCalcGross");
            Calculate("8000");

            Assert.True(Class_calc.calc.gross_sal > 9900);
            Assert.Equal("8,000.00", Text("txt_Net_salSource"));
        }

        [Fact]
        public void EmptyAmountGivesAToastAndNoResults()
        {
            // An empty amount shows a toast and keeps the user on MainActivity instead of opening
            // ShowRes.
            Calculate("");

            Assert.Contains("toast: " + Say(Resource.String.amount_larger_than_0), Device.Events);
            Assert.IsType<MainActivity>(Device.Top);
        }

        [Fact]
        public void YearShowsItsInsuredWageFields()
        {
            // 2021 shows a single insured-wage field prefilled with 8100 and shows the auto
            // checkbox. 2019 shows two fields, 1670 and 4040, and hides the checkbox.
            Device.Select("sp_years", "2021");
            Assert.Equal("8100", Text("Text_Asasi"));
            Assert.False(Shown("Text_Motaghair"));
            Assert.True(Shown("checkBoxsi_allowed_Auto"));
            Assert.Equal(Say(Resource.String.tvccy2020_2021), Text("lbl_Asasi"));

            Device.Select("sp_years", "2019");
            Assert.Equal(new[] { "1670", "4040" }, new[] { Text("Text_Asasi"), Text("Text_Motaghair") });
            Assert.True(Shown("Text_Motaghair"));
            Assert.False(Shown("checkBoxsi_allowed_Auto"));
            Assert.Equal(Say(Resource.String.asasi), Text("lbl_Asasi"));
        }

        [Fact]
        public void WorkerTypeChangesTheShares()
        {
            // Choosing over 60 changes both shares. After going back, choosing foreign must clear
            // the over-60 choice and give a worker share of 0.00.
            Device.Tap("radioButtonOver60");
            Calculate("10000");
            Assert.Equal(new[] { "57.10", "399.70" }, new[] { Text("txt_Workers_Sharesource"), Text("TxtEmployerssharesource") });

            Device.Back();
            Device.Tap("radioButtonForeign");
            Assert.False(((RadioButton)Device.Find("radioButtonOver60")).Checked);
            // button1 recalculates with the amount still in the form, so there is no need to type
            // it again.
            Device.Menu("button1");
            Assert.Equal(new[] { "0.00", "171.30" }, new[] { Text("txt_Workers_Sharesource"), Text("TxtEmployerssharesource") });
        }

        [Fact]
        public void NoInsuranceZeroesAndLocksTheWagesUntilUnchecked()
        {
            // While no insurance is checked, typing into the wage field is expected to throw.
            // Unchecking puts back the 2019 defaults and enables the fields again.
            Device.Tap("checkBoxNoInsurance");
            Assert.Throws<InvalidOperationException>(() => Device.Type("Text_Asasi", "1000"));
            Calculate("10000");
            Assert.Equal(new[] { "0.00", "0.00" }, new[] { Text("txt_Workers_Sharesource"), Text("TxtEmployerssharesource") });

            Device.Back();
            Device.Tap("checkBoxNoInsurance");
            Assert.Equal(new[] { "1670", "4040" }, new[] { Text("Text_Asasi"), Text("Text_Motaghair") });
            Assert.True(Device.Find("Text_Motaghair").Enabled);
        }

        [Fact]
        public void AutoInsuresGrossLessTwentyPercent()
        {
            Device.Select("sp_years", "2020");
            // Auto locks the wage field. A gross of 5,000 is insured at 4,000, and 11% of that is
            // the 440.00 share.
            Device.Tap("checkBoxsi_allowed_Auto");
            Assert.False(Device.Find("Text_Asasi").Enabled);
            Calculate("5000");

            Assert.Equal(new[] { "4,000.00", "440.00" }, new[] { Text("TxtChange"), Text("txt_Workers_Sharesource") });
        }

        [Fact]
        public void InsuredWageAboveTheCapPutsTheCapBack()
        {
            // Wages above the year's caps are replaced by the cap: 1670 and 4040 in 2019, 7000 in
            // July 2020.
            Device.Type("Text_Asasi", "5000");
            Device.Type("Text_Motaghair", "9000");
            Assert.Equal(new[] { "1670", "4040" }, new[] { Text("Text_Asasi"), Text("Text_Motaghair") });

            Device.Select("sp_years", "7-2020");
            Device.Type("Text_Asasi", "9000");
            Assert.Equal("7000", Text("Text_Asasi"));
        }

        [Fact]
        public void ClearEmptiesTheFormAndPutsTheDefaultsBack()
        {
            Device.Type("Text_Legal", "100");
            Device.Type("Text_Prof_Tax", "100");
            Device.Type("Text_Amount", "10000");
            Device.Tap("radioButtonOver60");
            Device.Tap("radioCalcGross");
            Device.Tap("checkBoxNoInsurance");
            // button2 clears the typed fields, puts back every choice shown here and refills the
            // insured wage for the selected year. That is why the 2021 check expects 8100 again
            // after 5000 was typed.
            Device.Menu("button2");

            Assert.Contains("toast: " + Say(Resource.String.fields_cleared), Device.Events);
            Assert.Equal(new[] { "", "", "", "1670", "4040" }, new[] { "Text_Amount", "Text_Legal", "Text_Prof_Tax", "Text_Asasi", "Text_Motaghair" }.Select(Text));
            Assert.Equal(new[] { false, true, true }, new[] { "checkBoxNoInsurance", "radioCalcNet", "radioButtonEG" }.Select(id => ((CompoundButton)Device.Find(id)).Checked));
            Calculate("10000");
            Assert.Equal(new[] { "10,000.00", "678.20" }, new[] { Text("txtGrossSalSource"), Text("txt_Workers_Sharesource") });

            Device.Back();
            Device.Select("sp_years", "2021");
            Device.Type("Text_Asasi", "5000");
            Device.Menu("button2");
            Assert.Equal("8100", Text("Text_Asasi"));
        }

        [Fact]
        public void BreakdownShowsEachBandFor2019AndIsHiddenForJuly2020()
        {
            // The 2019 breakdown for 10,000: 104,860 taxable, of which the 8,000 band is untaxed.
            // The rest is taxed as 22,000 at 10%, 15,000 at 15% and 59,860 at 20%, totalling
            // 16,422. The 5% discount of 821.10 leaves 15,600.90, and a twelfth of that is the
            // 1,300.08 monthly tax.
            Calculate("10000");
            Device.Tap("btnShowCalc");

            Assert.IsType<showCalc>(Device.Top);
            Assert.Equal(new[] { "7,000.00", "8,000.00", "104,860.00", "22,000.00", "2,200.00", "15,000.00", "2,250.00", "59,860.00", "11,972.00", "16,422.00", "821.10", "15,600.90" },
                new[] { "txtYearlyExemptedsource", "txtTAX_FIXED_MOUNT_PARTsource", "TxtYearlytaxablemoneysource", "txttaxablemoney1source", "txttax1_moneysource", "txttaxablemoney2source", "txttax2_moneysource",
                    "txttaxablemoney3source", "txttax3_moneysource", "TxtYearlytaxsource", "TxtYearlytaxdiscount_money_source", "txtFinalYearlyPayTaxValueSource" }.Select(Text));

            // The first back leaves showCalc, the second leaves ShowRes. The July 2020
            // recalculation must then hide the breakdown button.
            Device.Back();
            Device.Back();
            Device.Select("sp_years", "7-2020");
            Device.Menu("button1");
            Assert.False(Shown("btnShowCalc"));
        }

        [Fact]
        public void ShareSendsEachLabelBeforeItsOwnFigure()
        {
            Calculate("10000");
            // Share sends a chooser whose inner intent carries the text. The body must list each
            // label followed by its figure, in order, and the subject and title must both be the
            // results string.
            Device.Menu("share");

            var shared = (Intent)Device.Sent.Single().Extras.Get(Intent.ExtraIntent);
            string body = shared.GetStringExtra(Intent.ExtraText);
            Assert.StartsWith(Say(Resource.String.Gross_salary) + ":  10,000.00" + Environment.NewLine
                + Say(Resource.String.pension) + ":  678.20" + Environment.NewLine
                + Say(Resource.String.income_tax) + "  1,300.08" + Environment.NewLine
                + Say(Resource.String.Deductions) + ":  1,978.28" + Environment.NewLine
                + Say(Resource.String.Net_sal) + ":  8,021.73" + Environment.NewLine
                + Say(Resource.String.share_employer) + ":  1,403.80" + Environment.NewLine, body);
            Assert.Equal(new[] { Say(Resource.String.results), Say(Resource.String.results) },
                new[] { shared.GetStringExtra(Intent.ExtraSubject), shared.GetStringExtra(Intent.ExtraTitle) });
        }

        [Fact]
        public void LinksOpenInTheBrowser()
        {
            // Each of the four menu taps, two before calculating and two on the results, must send
            // one intent, checked in tap order by its URI.
            Device.Menu("action_about");
            Device.Menu("action_contactUs");
            Calculate("10000");
            Device.Menu("FacebookPage");
            Device.Menu("webSite");

            Assert.Equal(new[] { "https://www.facebook.com/tordenix", "https://www.tordenix.example/downloads/SalCalcPro/", "http://www.facebook.com/tordenix", "https://www.tordenix.example/downloads/SalCalcPro/" },
                Device.Sent.Select(i => i.Data.ToString()));
        }

        [Fact]
        public void BackGoesDownTheScreensShowingTheLoadedAdAndLeavesTheApp()
        {
            Calculate("10000");
            Device.Tap("btnShowCalc");
            Device.Back();
            Assert.IsType<ShowRes>(Device.Top);

            Device.Events.Clear();
            // Leaving ShowRes shows the loaded full-screen ad first and loads the banner last. The
            // next back empties the stack, so the app is closed.
            Device.Back();
            Assert.IsType<MainActivity>(Device.Top);
            Assert.StartsWith("full-screen ad shown", Device.Events[0]);
            Assert.StartsWith("banner loaded", Device.Events.Last());

            Device.Back();
            Assert.Empty(Device.Stack);
        }

        [Fact]
        public void LaunchNotificationOpensTheWebPageOnceTapped()
        {
            // Launching the app creates the notification channel and posts the notification.
            // Tapping it must send exactly one intent and remove the notification.
            Assert.True(Device.Channels.ContainsKey("location_notification"));
            Assert.Contains("notification posted: " + Say(Resource.String.notification_title) + " | " + Say(Resource.String.notification_text), Device.Events);

            Device.TapNotification();

            Assert.Equal("https://www.tordenix.example/downloads/SalCalcPro/notify", Device.Sent.Single().Data.ToString());
            Assert.Empty(Device.Notifications);
        }
    }
}
