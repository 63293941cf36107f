/*
 * Shows the step-by-step tax working: taxable amounts and tax per bracket, yearly tax, discount,
 * final yearly tax, monthly tax and net salary. Most values arrive as preformatted strings in the
 * intent extras that ShowRes builds. The exemption figures are read straight from the shared
 * Class_calc.calc results and formatted here. OnCreate starts ad loading or the offline dialog
 * before filling the fields, and OnBackPressed may show an interstitial before finishing.
 */
using Android.App;
using Android.OS;
using System;
using Android.Widget;
using System.Linq;
using System.Globalization;
using Android.Content;
using Android.Net;
using Android.Gms.Ads;
using Android.Views;
using Android.Content.Res;
using Android.Graphics;

namespace SalCalcEG
{
    [Activity(Label = "@string/app_name", Icon = "@mipmap/ic_launcher")]
    public class showCalc : Activity
    {
        /// <summary>
        /// Assigned only when checkNetworkConnection finds a connection; OnBackPressed reads it.
        /// </summary>
        private InterstitialAd mInterstitialAd;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Set our view from the "showcalc" layout resource
            SetContentView(Resource.Layout.showcalc);

            // The offline dialog does not block, so the fields below are still filled while it is
            // showing.
            checkNetworkConnection();

            TextView txtGrossSalSource = FindViewById<TextView>(Resource.Id.txtGrossSalSource);
            // Extras are shown exactly as sent, already rounded and invariant-formatted by
            // ShowRes, so nothing is parsed or recomputed here.
            txtGrossSalSource.Text = Intent.GetStringExtra("txt_gross_sal");
            TextView txt_Workers_Sharesource = FindViewById<TextView>(Resource.Id.txt_Workers_Sharesource);
            txt_Workers_Sharesource.Text = Intent.GetStringExtra("txt_workers_share");
            TextView txtExemptedAmountsource = FindViewById<TextView>(Resource.Id.txtExemptedAmountsource);
            // Not sent as an extra; it is read from the shared results and rounded away from zero
            // here, for example 2.125 shows as "2.13".
            txtExemptedAmountsource.Text = Math.Round(Class_calc.calc.Legal_exemptions,2, MidpointRounding.AwayFromZero).ToString("N", CultureInfo.InvariantCulture);
            TextView txtALQSTMSalarysource = FindViewById<TextView>(Resource.Id.txtALQSTMSalarysource);
            txtALQSTMSalarysource.Text = Intent.GetStringExtra("txt_Monthly_net");
            TextView txtYearlyALQSTMSalarysource = FindViewById<TextView>(Resource.Id.txtYearlyALQSTMSalarysource);
            txtYearlyALQSTMSalarysource.Text = Intent.GetStringExtra("txt_yearly_net");
            TextView txtYearlyExemptedsource = FindViewById<TextView>(Resource.Id.txtYearlyExemptedsource);
            // These two exemption values are formatted without Math.Round, so the "N" format's two
            // decimals does the rounding.
            txtYearlyExemptedsource.Text = Class_calc.calc.amount_exempted_personal.ToString("N", CultureInfo.InvariantCulture);
            TextView txtTAX_FIXED_MOUNT_PARTsource = FindViewById<TextView>(Resource.Id.txtTAX_FIXED_MOUNT_PARTsource);
            txtTAX_FIXED_MOUNT_PARTsource.Text = Class_calc.calc.amount_exempted_tax_bracket.ToString("N", CultureInfo.InvariantCulture);
            TextView TxtYearlytaxablemoneysource = FindViewById<TextView>(Resource.Id.TxtYearlytaxablemoneysource);
            TxtYearlytaxablemoneysource.Text = Intent.GetStringExtra("Temp_yearly_taxable_amount");
            TextView txttaxablemoney1source = FindViewById<TextView>(Resource.Id.txttaxablemoney1source);
            // The sent amount is put in front of the text the layout already holds, so any label
            // defined in the layout stays after the number.
            txttaxablemoney1source.Text = Intent.GetStringExtra("taxable1_amount") + txttaxablemoney1source.Text;
            TextView txttaxablemoney2source = FindViewById<TextView>(Resource.Id.txttaxablemoney2source);
            txttaxablemoney2source.Text = Intent.GetStringExtra("taxable2_amount") + txttaxablemoney2source.Text;
            TextView txttaxablemoney3source = FindViewById<TextView>(Resource.Id.txttaxablemoney3source);
            txttaxablemoney3source.Text = Intent.GetStringExtra("taxable3_amount") + txttaxablemoney3source.Text;
            TextView txttaxablemoney4source = FindViewById<TextView>(Resource.Id.txttaxablemoney4source);
            txttaxablemoney4source.Text = Intent.GetStringExtra("taxable4_amount") + txttaxablemoney4source.Text;
            TextView txttax1_moneysource = FindViewById<TextView>(Resource.Id.txttax1_moneysource);
            txttax1_moneysource.Text = Intent.GetStringExtra("tax1_amount");
            TextView txttax2_moneysource = FindViewById<TextView>(Resource.Id.txttax2_moneysource);
            txttax2_moneysource.Text = Intent.GetStringExtra("tax2_amount");
            TextView txttax3_moneysource = FindViewById<TextView>(Resource.Id.txttax3_moneysource);
            txttax3_moneysource.Text = Intent.GetStringExtra("tax3_amount");
            TextView txttax4_moneysource = FindViewById<TextView>(Resource.Id.txttax4_moneysource);
            txttax4_moneysource.Text = Intent.GetStringExtra("tax4_amount");
            TextView TxtYearlytaxsource = FindViewById<TextView>(Resource.Id.TxtYearlytaxsource);
            TxtYearlytaxsource.Text = Intent.GetStringExtra("yearly_tax");
            TextView TxtYearlytaxdiscsource = FindViewById<TextView>(Resource.Id.TxtYearlytaxdiscsource);
            // This string was formatted as a percentage with the sender's current culture, unlike
            // the other invariant-formatted numbers.
            TxtYearlytaxdiscsource.Text = Intent.GetStringExtra("discount_applied");
            TextView TxtYearlytaxdiscount_money_source = FindViewById<TextView>(Resource.Id.TxtYearlytaxdiscount_money_source);
            TxtYearlytaxdiscount_money_source.Text = Intent.GetStringExtra("discount");
            TextView txtFinalYearlyPayTaxValueSource = FindViewById<TextView>(Resource.Id.txtFinalYearlyPayTaxValueSource);
            txtFinalYearlyPayTaxValueSource.Text = Intent.GetStringExtra("final_yearly_tax");
            TextView txtALQSTMPayTaxValuesource = FindViewById<TextView>(Resource.Id.txtALQSTMPayTaxValuesource);
            txtALQSTMPayTaxValuesource.Text = Intent.GetStringExtra("monthly_tax");
            TextView txtNET_SALsource = FindViewById<TextView>(Resource.Id.txtNET_SALsource);
            // Shows the shared Net_sal minus MainActivity.deductions as computed by ShowRes.
            txtNET_SALsource.Text = Intent.GetStringExtra("Net_sal");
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
        /// Online, it loads the single banner and starts loading an interstitial. Offline, it shows
        /// the retry dialog instead, and no ads are created.
        /// </summary>
        public void checkNetworkConnection()
        {
            if (CheckInternet.DoIHaveInternet()) // checks for Internet 
            {
                AdView mAdView = FindViewById<AdView>(Resource.Id.adViewBannercalc);
                var adRequestb = new AdRequest.Builder().Build();
                  mAdView.LoadAd(adRequestb);

                mInterstitialAd = new InterstitialAd(this);
                // This screen uses a different interstitial ad unit resource from the one ShowRes
                // uses.
                mInterstitialAd.AdUnitId = Resources.GetString(Resource.String.interstitial_ad_unit_id3);
                mInterstitialAd.LoadAd(new AdRequest.Builder().Build());
            }
            else
            {
                showAlertDialog();
            }
            
        }

        public void showAlertDialog()
        {
            AlertDialog alertDialog = new AlertDialog.Builder(this).Create();
            alertDialog.SetTitle(CheckInternet.title);
            alertDialog.SetMessage(CheckInternet.message);
            // The dialog is not cancelable, so the user must choose retry or cancel.
            alertDialog.SetCancelable(false);
            alertDialog.SetButton(CheckInternet.retry, (c, ev) =>
            {
                alertDialog.Dismiss();
                // Retry checks the connection again and can show a new dialog if the device is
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
    }


}
