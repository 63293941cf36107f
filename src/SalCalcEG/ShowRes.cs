/*
 * Shows a salary breakdown (gross, worker's share, monthly tax, total deductions, net and
 * employer's share) read from the shared Class_calc.calc results and MainActivity.deductions. Each
 * value is rounded to two places away from zero and formatted with the invariant culture. OnCreate
 * first starts ad loading or an offline dialog through checkNetworkConnection. It then fills the
 * screen and prepares an intent that passes the detailed figures as formatted strings to showCalc.
 * The options menu shares the on-screen values as plain text or opens outside pages, and
 * OnBackPressed may show an interstitial before finishing.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Gms.Ads;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Widget;
using System.Globalization;
using AlertDialog = Android.App.AlertDialog;
using Button = Android.Widget.Button;
using EventHandler = System.EventHandler;
using Object = Java.Lang.Object;

namespace SalCalcEG
{
    [Activity(Label = "@string/app_name", Icon = "@mipmap/ic_launcher")]
    public class ShowRes : Activity
    {
        /// <summary>
        /// Created and loaded only in the connected branch of checkNetworkConnection; OnBackPressed
        /// reads IsLoaded from it.
        /// </summary>
        private InterstitialAd mInterstitialAd;
        /// <summary>
        /// Read and cleared only in OnResume; when true, resuming opens showCalc once.
        /// </summary>
        private bool GotoNewActivity;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Set our view from the "ShowResult" layout resource
            SetContentView(Resource.Layout.ShowResult);

            // The offline dialog does not block, so the rest of OnCreate still fills the fields
            // while it is showing.
            checkNetworkConnection();

            TextView txtGrossSalSource = FindViewById<TextView>(Resource.Id.txtGrossSalSource);
            // Rounding comes before formatting, for example 1234.125 becomes 1234.13 and then
            // "1,234.13", with a comma group separator and a dot in every locale.
            txtGrossSalSource.Text = Math.Round(Class_calc.calc.gross_sal, 2, MidpointRounding.AwayFromZero).ToString("N", CultureInfo.InvariantCulture);
            TextView txt_Workers_Sharesource = FindViewById<TextView>(Resource.Id.txt_Workers_Sharesource);
            txt_Workers_Sharesource.Text = Math.Round(Class_calc.calc.workers_share, 2, MidpointRounding.AwayFromZero).ToString("N", CultureInfo.InvariantCulture);
            TextView txt_MonthlytaxSource = FindViewById<TextView>(Resource.Id.txt_MonthlytaxSource);
            txt_MonthlytaxSource.Text = Math.Round(Class_calc.calc.monthly_tax, 2, MidpointRounding.AwayFromZero).ToString("N", CultureInfo.InvariantCulture);
            TextView txt_deductionSource = FindViewById<TextView>(Resource.Id.txt_deductionSource);
            // Total deductions is the sum of worker's share, monthly tax and the extra deductions
            // entered on MainActivity, for example 550 + 300 + 100 = "950.00".
            txt_deductionSource.Text = Math.Round(Class_calc.calc.workers_share + Class_calc.calc.monthly_tax + MainActivity.deductions, 2, MidpointRounding.AwayFromZero).ToString("N", CultureInfo.InvariantCulture);
            TextView txt_Net_salSource = FindViewById<TextView>(Resource.Id.txt_Net_salSource);
            // Net is gross minus the same three-part deduction total, so with gross 5000 and the
            // figures above it shows "4,050.00". This keeps the net field consistent with the
            // deductions field.
            txt_Net_salSource.Text = Math.Round((Class_calc.calc.gross_sal - (Class_calc.calc.workers_share + Class_calc.calc.monthly_tax + MainActivity.deductions)), 2, MidpointRounding.AwayFromZero).ToString("N", CultureInfo.InvariantCulture);
            TextView TxtEmployerssharesource = FindViewById<TextView>(Resource.Id.TxtEmployerssharesource);
            TxtEmployerssharesource.Text = Math.Round(Class_calc.calc.employers_share, 2, MidpointRounding.AwayFromZero).ToString("N", CultureInfo.InvariantCulture);

            Button btnShowCalc = FindViewById<Button>(Resource.Id.btnShowCalc);
            TextView TxtChangeRulelike = FindViewById<TextView>(Resource.Id.TxtChangeRulelike);
            TextView TxtChange = FindViewById<TextView>(Resource.Id.TxtChange);
            TextView TxtChangeRulelike2 = FindViewById<TextView>(Resource.Id.TxtChangeRulelike2);
            TextView TxtChangelike2 = FindViewById<TextView>(Resource.Id.TxtChangelike2);

            // The two change rows show asasiCurrent and motaghairCurrent from the shared results.
            TxtChange.Text = Math.Round(Class_calc.calc.asasiCurrent, 2, MidpointRounding.AwayFromZero).ToString("N", CultureInfo.InvariantCulture);
            TxtChangelike2.Text = Math.Round(Class_calc.calc.motaghairCurrent, 2, MidpointRounding.AwayFromZero).ToString("N", CultureInfo.InvariantCulture);


            // Only for the "2019" year string do both change rows stay visible. For any other year
            // the second row is hidden and the first row's label is replaced with the
            // Change_due_2020 text.
            if (Class_calc.calc.currentYear != "2019")
            {
                TxtChangeRulelike2.Visibility = ViewStates.Gone;
                TxtChangelike2.Visibility = ViewStates.Gone;
                TxtChangeRulelike.Text = Resources.GetString(Resource.String.Change_due_2020);
            }

            // The extras are computed now, in OnCreate, so the button sends these strings even if
            // the shared results change later.
            Intent intentShowCalc = new Intent(this, typeof(showCalc));
            intentShowCalc.PutExtra("txt_gross_sal", Math.Round(Class_calc.calc.gross_sal, 2, MidpointRounding.AwayFromZero).ToString("N", CultureInfo.InvariantCulture));
            intentShowCalc.PutExtra("txt_workers_share", Math.Round(Class_calc.calc.workers_share, 2, MidpointRounding.AwayFromZero).ToString("N", CultureInfo.InvariantCulture));
            intentShowCalc.PutExtra("txt_Monthly_net", Math.Round(Class_calc.calc.monthly_taxable_amount, 2, MidpointRounding.AwayFromZero).ToString("N", CultureInfo.InvariantCulture));
            // The monthly taxable amount is rounded first and then multiplied by 12, for example
            // 1234.567 becomes 1234.57, then 14814.84 and "14,814.84".
            intentShowCalc.PutExtra("txt_yearly_net", ((Math.Round(Class_calc.calc.monthly_taxable_amount, 2, MidpointRounding.AwayFromZero)) * 12).ToString("N", CultureInfo.InvariantCulture));
            // From here on, values are not passed through Math.Round; the "N" format's default two
            // decimals does the rounding.
            intentShowCalc.PutExtra("Temp_yearly_taxable_amount", Class_calc.calc.Temp_yearly_taxable_amount.ToString("N", CultureInfo.InvariantCulture));
            intentShowCalc.PutExtra("tax1_amount", Class_calc.calc.tax1_amount.ToString("N", CultureInfo.InvariantCulture));
            intentShowCalc.PutExtra("tax2_amount", Class_calc.calc.tax2_amount.ToString("N", CultureInfo.InvariantCulture));
            intentShowCalc.PutExtra("tax3_amount", Class_calc.calc.tax3_amount.ToString("N", CultureInfo.InvariantCulture));
            intentShowCalc.PutExtra("tax4_amount", Class_calc.calc.tax4_amount.ToString("N", CultureInfo.InvariantCulture));
            intentShowCalc.PutExtra("taxable1_amount", Class_calc.calc.taxable1_amount.ToString("N", CultureInfo.InvariantCulture));
            intentShowCalc.PutExtra("taxable2_amount", Class_calc.calc.taxable2_amount.ToString("N", CultureInfo.InvariantCulture));
            intentShowCalc.PutExtra("taxable3_amount", Class_calc.calc.taxable3_amount.ToString("N", CultureInfo.InvariantCulture));
            intentShowCalc.PutExtra("taxable4_amount", Class_calc.calc.taxable4_amount.ToString("N", CultureInfo.InvariantCulture));
            intentShowCalc.PutExtra("yearly_tax", Class_calc.calc.yearly_tax.ToString("N", CultureInfo.InvariantCulture));
            // Formatted as a percentage with the device's current culture rather than the
            // invariant one, so 0.1 becomes a ten-percent string whose exact look depends on the
            // locale.
            intentShowCalc.PutExtra("discount_applied", Class_calc.calc.discount_applied.ToString("P"));
            intentShowCalc.PutExtra("discount", Class_calc.calc.discount.ToString("N", CultureInfo.InvariantCulture));
            intentShowCalc.PutExtra("final_yearly_tax", Class_calc.calc.final_yearly_tax.ToString("N", CultureInfo.InvariantCulture));
            intentShowCalc.PutExtra("monthly_tax", Class_calc.calc.monthly_tax.ToString("N", CultureInfo.InvariantCulture));
            // This net figure is built from the shared Net_sal minus the extra deductions, not
            // from the gross-minus-deductions sum shown on this screen.
            intentShowCalc.PutExtra("Net_sal", (Class_calc.calc.Net_sal - MainActivity.deductions).ToString("N", CultureInfo.InvariantCulture));
            intentShowCalc.PutExtra("deductions",  MainActivity.deductions.ToString("N", CultureInfo.InvariantCulture));



            // For the "7-2020" and "2021" year strings the detailed-calculation button is hidden,
            // so showCalc cannot be opened from here.
            if (Class_calc.calc.currentYear == "7-2020" || Class_calc.calc.currentYear == "2021")
            {
                btnShowCalc.Visibility = ViewStates.Gone;
            }
            // The handler captures the intent built above, so each click starts showCalc with the
            // same snapshot of values.
            btnShowCalc.Click += delegate {
                this.StartActivity(intentShowCalc);

            };


        }

        /// <summary>
        /// If an interstitial has finished loading it is shown, and the activity finishes either
        /// way.
        /// </summary>
        public override void OnBackPressed()
        {
            if (mInterstitialAd.IsLoaded)
            {
                mInterstitialAd.Show();
            }
            this.Finish();
        }

        /// <summary>
        /// Returning true makes the inflated menu visible.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {   
            MenuInflater.Inflate(Resource.Menu.main_menu, menu);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            

            // The fields are looked up again by id rather than kept from OnCreate, and their
            // current text becomes the message.
            if (item.ItemId == Resource.Id.share)
            {

                TextView txtGrossSal = FindViewById<TextView>(Resource.Id.txtGrossSalSource);
                TextView txt_Workers_Share = FindViewById<TextView>(Resource.Id.txt_Workers_Sharesource);
                TextView txt_Monthlytax = FindViewById<TextView>(Resource.Id.txt_MonthlytaxSource);
                TextView txt_deduction = FindViewById<TextView>(Resource.Id.txt_deductionSource);
                TextView txt_Net_sal = FindViewById<TextView>(Resource.Id.txt_Net_salSource);
                TextView TxtEmployersshare = FindViewById<TextView>(Resource.Id.TxtEmployerssharesource);



                Intent intent = new Intent(Android.Content.Intent.ActionSend);
                intent.SetType("text/plain");

                // Each label stands before its own field's text, in the screen's order: gross,
                // worker's share, monthly tax, total deductions, net and employer's share. The
                // fields are read from the screen, so the shared text is the rounded,
                // invariant-formatted values the user sees.
                string body = Resources.GetString(Resource.String.Gross_salary)+":  ";
                body = body + txtGrossSal.Text + Environment.NewLine;
                body = body+ Resources.GetString(Resource.String.pension) + ":  ";
                body = body + txt_Workers_Share.Text + Environment.NewLine;
                body = body + Resources.GetString(Resource.String.income_tax) + "  ";
                body = body + txt_Monthlytax.Text + Environment.NewLine;
                body = body + Resources.GetString(Resource.String.Deductions) + ":  ";
                body = body + txt_deduction.Text + Environment.NewLine;
                body = body + Resources.GetString(Resource.String.Net_sal) + ":  ";
                body = body + txt_Net_sal.Text + Environment.NewLine;
                body = body + Resources.GetString(Resource.String.share_employer) + ":  ";
                body = body + TxtEmployersshare.Text + Environment.NewLine;

                // The results title and the body_text resource follow the values, after the last
                // line break.
                body = body + Resources.GetString(Resource.String.results) + Environment.NewLine;

                body = body + Resources.GetString(Resource.String.body_text);

                intent.PutExtra(Intent.ExtraSubject, Resources.GetString(Resource.String.results));
                intent.PutExtra(Intent.ExtraText, body);
                intent.PutExtra(Intent.ExtraTitle, Resources.GetString(Resource.String.results));
                // The chooser lets the user pick a target app each time instead of using a saved
                // default.
                StartActivity(Intent.CreateChooser(intent, "SharingOption"));
                return true;
            }
            else if (item.ItemId == Resource.Id.FacebookPage)
            {
                string url = "http://www.facebook.com/tordenix";

                // The page address is handed to whichever app handles ACTION_VIEW for it, usually
                // a browser.
                StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)));
                return true;
            
            }
            else if (item.ItemId == Resource.Id.webSite)
            {
                string url = "https://www.tordenix.example/downloads/SalCalcPro/";

                // Works like the item above: the address is handed to whatever app handles
                // ACTION_VIEW.
                StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)));
                return true;

            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Online, it loads both top banners and starts loading an interstitial for later use.
        /// Offline, it shows a retry dialog instead, and no ads or interstitial are created.
        /// </summary>
        public void checkNetworkConnection()
        {
            if (CheckInternet.DoIHaveInternet()) // checks for Internet 
            {
                // Each banner gets its own freshly built request.
                AdView mAdView = FindViewById<AdView>(Resource.Id.adViewBannerResultTop);
                var adRequestb = new AdRequest.Builder().Build();
                mAdView.LoadAd(adRequestb);

                AdView mAdViewtop = FindViewById<AdView>(Resource.Id.adViewBannerResultTop1);
                var adRequesttop = new AdRequest.Builder().Build();
                mAdViewtop.LoadAd(adRequesttop);

                // Loading is asynchronous, so IsLoaded stays false until the ad arrives.
                mInterstitialAd = new InterstitialAd(this);
                mInterstitialAd.AdUnitId = Resources.GetString(Resource.String.interstitial_ad_unit_id2);
                mInterstitialAd.LoadAd(new AdRequest.Builder().Build());
            }
            else
            {
                showAlertDialog();
            }

        }

        /// <summary>
        /// The dialog uses the shared CheckInternet title, message and button labels, so every
        /// screen shows the same offline prompt.
        /// </summary>
        public void showAlertDialog()
        {
            AlertDialog alertDialog = new AlertDialog.Builder(this).Create();
            alertDialog.SetTitle(CheckInternet.title);
            alertDialog.SetMessage(CheckInternet.message);
            // The dialog is not cancelable, so the user must choose either retry or cancel.
            alertDialog.SetCancelable(false);
            alertDialog.SetButton(CheckInternet.retry, (c, ev) =>
            {
                alertDialog.Dismiss();
                // Retry checks the connection again and can open a fresh dialog if the device is
                // still offline.
                checkNetworkConnection();
            });
            alertDialog.SetButton2(CheckInternet.cancel, (c, e) =>
            {
                alertDialog.Dismiss();
                // Cancel closes this activity and the activities below it in the task that share
                // its affinity.
                FinishAffinity();
            });
            alertDialog.Show();
            
        }

        /// <summary>
        /// If the flag is set, it is cleared before starting showCalc so the jump happens only once
        /// per setting. That intent carries no extras.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            if (GotoNewActivity)
            {
                GotoNewActivity = false;
                Intent intent = new Intent(this, typeof(showCalc));
                StartActivity(intent);
            }
        }
    }
}
