/*
 * Runs the calculator's single screen. OnCreate wires the inputs to static state on
 * Class_calc.calc, keeping the selected year, the two insurance checkboxes and the
 * Text_Asasi/Text_Motaghair values consistent. The options menu triggers CalculteSal, which parses
 * the inputs into that state, runs the net or gross calculation on the shared calc instance and
 * opens ShowRes. It can also trigger btnClear, which restores defaults. Startup also checks
 * connectivity, loading a banner ad or showing a blocking retry dialog, and posts a notification
 * on a channel that is created first. Input state lives in static fields, so it outlives any one
 * activity instance.
 */
using System;
using Android.App;
using Android.Content;

using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Text;
using Android.Gms.Ads;
using Android.Net;
using AndroidX.Core.App;
using Android.Graphics;

namespace SalCalcEG
{
    /// <summary>
    /// SingleTop means a launch intent arriving while this activity is already on top reuses the
    /// existing instance instead of creating one, so OnCreate and its notification don't run again
    /// in that case.
    /// </summary>
    [Activity(Label = "@string/app_name", MainLauncher = true, LaunchMode = Android.Content.PM.LaunchMode.SingleTop,  Icon = "@mipmap/ic_launcher")]
    public class MainActivity : Activity
    {
        /// <summary>
        /// Sent as an extra with each notification and incremented after posting; as an instance
        /// field it starts again at 1 for every new activity instance.
        /// </summary>
        private int count = 1;
        /// <summary>
        /// Filled from Text_Prof_Tax in CalculteSal and added to the amount only for gross
        /// calculations; a blank or unparsable field leaves it at 0.
        /// </summary>
        public static double deductions;
        /// <summary>
        /// One shared calc instance whose instance methods run the calculations, while this screen
        /// writes the inputs and flags into static members of Class_calc.calc.
        /// </summary>
        public static Class_calc.calc calc = new Class_calc.calc();
        /// <summary>
        /// A fixed id, so each new notification replaces the previous one instead of stacking.
        /// </summary>
        private static readonly int NOTIFICATION_ID = 1000;
        /// <summary>
        /// Must match the id given to the channel in CreateNotificationChannel, or on API 26 and
        /// later the notification is posted to a channel that doesn't exist and is not shown.
        /// </summary>
        private static readonly string CHANNEL_ID = "location_notification";
        internal static readonly string COUNT_KEY = "count";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_main);

            // checkNetwork alert
            CheckInternet.title = this.Resources.GetString(Resource.String.checkInternetTile);
            // These strings have to be in place before the connectivity check below, since
            // showAlertDialog reads them from CheckInternet's static fields.
            CheckInternet.message = this.Resources.GetString(Resource.String.checkInternetMessage);
            CheckInternet.retry = this.Resources.GetString(Resource.String.checkInternetRetry);
            CheckInternet.cancel = this.Resources.GetString(Resource.String.checkInternetCancel);

            // check network connectivity
            checkNetworkConnection();

            // Notification created
            CreateNotificationChannel();
            // The channel is created just before this, so on API 26 and later the channel named by
            // CHANNEL_ID exists when the notification is posted.
            NotificationShow();
            EditText netAmount = FindViewById<EditText>(Resource.Id.Text_Amount);
            RadioButton radioCalcGross = FindViewById<RadioButton>(Resource.Id.radioCalcGross);
            RadioButton radioCalcNet = FindViewById<RadioButton>(Resource.Id.radioCalcNet);
            EditText txtLeg = FindViewById<EditText>(Resource.Id.Text_Legal);
            EditText txtSoc = FindViewById<EditText>(Resource.Id.Text_Social);
            EditText Text_Asasi = FindViewById<EditText>(Resource.Id.Text_Asasi);
            EditText Text_Motaghair = FindViewById<EditText>(Resource.Id.Text_Motaghair);
            CheckBox chkNoInsurance = FindViewById<CheckBox>(Resource.Id.checkBoxNoInsurance);
            LinearLayout linearLayoutmotaghair = FindViewById<LinearLayout>(Resource.Id.linearLayoutmotaghair);
            RadioButton radioCheckEg = FindViewById<RadioButton>(Resource.Id.radioButtonEG);
            RadioButton radioCheckOver60 = FindViewById<RadioButton>(Resource.Id.radioButtonOver60);
            RadioButton radioCheckForeign = FindViewById<RadioButton>(Resource.Id.radioButtonForeign);
            ImageButton btn1 = FindViewById<ImageButton>(Resource.Id.button1);
            ImageButton btn2 = FindViewById<ImageButton>(Resource.Id.button2);
            TextView lbl_Asasi = FindViewById<TextView>(Resource.Id.lbl_Asasi);
            LinearLayout linearLayoutsi_allowed_Auto = FindViewById<LinearLayout>(Resource.Id.linearLayoutsi_allowed_Auto);
            CheckBox chksi_allowed_Auto = FindViewById<CheckBox>(Resource.Id.checkBoxsi_allowed_Auto);
            Spinner spinnerYears = FindViewById<Spinner>(Resource.Id.sp_years);
            // Seeds the flag from the layout's initial radio state; after this, only
            // radioCalcGross's CheckedChange keeps it in sync.
            Class_calc.calc.calcGrossFlag = radioCalcGross.Checked;
            netAmount.RequestFocus();
            // Spinner items come from the YearsArray resource, and their text must match the year
            // strings compared throughout this class ("2019", "2020", "7-2020", "2021"). Any other
            // value matches no branch and leaves the fields untouched.
            var adapter = ArrayAdapter.CreateFromResource(this, Resource.Array.YearsArray, Android.Resource.Layout.SimpleSpinnerItem);
            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            spinnerYears.Adapter = adapter;
            spinnerYears.SetSelection(0);
            // currentYear is set from the first item before any listener is attached, so the
            // handlers below start with a year string.
            Class_calc.calc.currentYear = spinnerYears.SelectedItem.ToString();
            // The screen starts with the Text_Motaghair row hidden and Text_Asasi filled with
            // si2020_Default, whatever the first spinner item is; the ItemSelected handler adjusts
            // both once a year is selected.
            linearLayoutmotaghair.Visibility = ViewStates.Gone;
            Text_Asasi.Text = Class_calc.calc.si2020_Default.ToString();

            radioCalcGross.CheckedChange += delegate {
                Class_calc.calc.calcGrossFlag = radioCalcGross.Checked; };

            // Checking no-insurance writes "0" into both amount fields and locks them. Unchecking
            // unlocks them and writes the defaults for the current year.
            chkNoInsurance.CheckedChange += delegate {

                if (chkNoInsurance.Checked)
                {
                    // If chksi_allowed_Auto was checked, this fires its handler, which clears
                    // si_allowed_Auto and re-enables Text_Asasi; the Enabled = false lines below
                    // must stay after this so the fields end up locked.
                    chksi_allowed_Auto.Checked = false;
                    Text_Asasi.Text = "0";
                    Text_Motaghair.Text = "0";
                    Text_Asasi.Enabled = false;
                    Text_Motaghair.Enabled = false;
                }
                else
                {
                    if (Class_calc.calc.currentYear == "2019")
                    { 
                        Text_Asasi.Enabled = true;
                        Text_Motaghair.Enabled = true;

                        Text_Asasi.Text = Class_calc.calc.asasi_Default.ToString();
                        Text_Motaghair.Text = Class_calc.calc.motaghair_Default.ToString();
                    }
                    else if (Class_calc.calc.currentYear == "2020" || Class_calc.calc.currentYear == "7-2020")
                    {
                        // For "2020", "7-2020" and "2021", Text_Motaghair is enabled but keeps its
                        // "0", because no default is written for it in these years.
                        Text_Asasi.Enabled = true;
                        Text_Motaghair.Enabled = true;
                        Text_Asasi.Text = Class_calc.calc.si2020_Default.ToString();

                    }
                    else if (Class_calc.calc.currentYear == "2021")
                    {
                        Text_Asasi.Enabled = true;
                        Text_Motaghair.Enabled = true;
                        Text_Asasi.Text = Class_calc.calc.si2021_Default.ToString();

                    }

                }

            };

            chksi_allowed_Auto.CheckedChange += delegate
            {

                if (chksi_allowed_Auto.Checked)
                {
                    // If chkNoInsurance was checked, this fires its handler, which re-enables both
                    // fields and writes the year defaults. Text_Asasi is disabled afterwards, so
                    // it stays locked at the default. For "2019" no value is written here.
                    chkNoInsurance.Checked = false;
                    if (Class_calc.calc.currentYear == "2020" || Class_calc.calc.currentYear == "7-2020")
                    {
                        Text_Asasi.Text = Class_calc.calc.si2020_Default.ToString();
                    }
                    else if (Class_calc.calc.currentYear == "2021")
                    {
                        Text_Asasi.Text = Class_calc.calc.si2021_Default.ToString();
                    }

                    Text_Asasi.Enabled = false;
                    Class_calc.calc.si_allowed_Auto = true;

                }
                else
                {
                    // Unchecking only unlocks Text_Asasi; its current value stays.
                    Class_calc.calc.si_allowed_Auto = false;
                    Text_Asasi.Enabled = true;

                }
            };

            // Caps Text_Asasi at the year's default: asasi_Default for "2019", si2020_Default for
            // "2020" and "7-2020", and no cap for "2021". For example, in "2020" a typed value
            // above si2020_Default is replaced by si2020_Default. Writing the cap back fires this
            // handler again, but the new text equals the cap, so it stops there. Text that fails
            // to parse gives 0 and is left as typed.
            Text_Asasi.TextChanged += delegate {
                if (Class_calc.calc.currentYear == "2019")
                {
                    double.TryParse(Text_Asasi.Text.ToString(), out double asasi);
                    if (asasi > Class_calc.calc.asasi_Default)
                        Text_Asasi.Text = Class_calc.calc.asasi_Default.ToString();
                }
                else if (Class_calc.calc.currentYear == "2020" || Class_calc.calc.currentYear == "7-2020")
                {
                    double.TryParse(Text_Asasi.Text.ToString(), out double asasi);
                    if (asasi > Class_calc.calc.si2020_Default)
                        Text_Asasi.Text = Class_calc.calc.si2020_Default.ToString();
                }

            };

            // Text_Motaghair is capped at motaghair_Default in every year, including years where
            // its row is hidden.
            Text_Motaghair.TextChanged += delegate {
                double.TryParse(Text_Motaghair.Text.ToString(), out double motaghair);
                if (motaghair > Class_calc.calc.motaghair_Default)
                    Text_Motaghair.Text = Class_calc.calc.motaghair_Default.ToString();
            };

            // The category choice reaches calc only through Click, which setting Checked in code
            // doesn't raise. That is why btnClear calls GetRes_Calc_egyptians itself after
            // checking radioCheckEg.
            radioCheckEg.Click += delegate {
                calc.GetRes_Calc_egyptians();
            };
            radioCheckOver60.Click += delegate {
                calc.GetRes_Calc_over_60();
            };
            radioCheckForeign.Click += delegate {
                calc.GetRes_Calc_foreigners();
            };

            // currentYear is updated first because every other handler and CalculteSal branch on
            // it. The rest of the handler rewrites the label, the visible rows and the Text_Asasi
            // default for that year.
            spinnerYears.ItemSelected += delegate
            {
                Class_calc.calc.currentYear = spinnerYears.SelectedItem.ToString();

                if (Class_calc.calc.currentYear == "2021")
                {
                    linearLayoutmotaghair.Visibility = ViewStates.Gone;

                    // Without braces, this condition governs only the next assignment. The
                    // auto-checkbox check below runs either way and, when checked, writes the
                    // default and locks Text_Asasi even if no-insurance is on.
                    if (!chkNoInsurance.Checked)

                    Text_Asasi.Text = Class_calc.calc.si2021_Default.ToString();

                    if (chksi_allowed_Auto.Checked)

                    {
                        Text_Asasi.Text = Class_calc.calc.si2021_Default.ToString();
                        Text_Asasi.Enabled = false;
                    }
                    // "2021" and both 2020 entries share this label and show the auto-checkbox
                    // row, while the Text_Motaghair row stays hidden.
                    lbl_Asasi.Text = this.Resources.GetString(Resource.String.tvccy2020_2021);
                    linearLayoutsi_allowed_Auto.Visibility = ViewStates.Visible;
                }
                else if (Class_calc.calc.currentYear == "2020")
                {
                    linearLayoutmotaghair.Visibility = ViewStates.Gone;

                    if (!chkNoInsurance.Checked)

                        Text_Asasi.Text = Class_calc.calc.si2020_Default.ToString();
                    
                    if (chksi_allowed_Auto.Checked)

                    {
                        Text_Asasi.Text = Class_calc.calc.si2020_Default.ToString();
                        Text_Asasi.Enabled = false;
                    }

                    lbl_Asasi.Text = this.Resources.GetString(Resource.String.tvccy2020_2021);
                    linearLayoutsi_allowed_Auto.Visibility = ViewStates.Visible;
                }
                else if (Class_calc.calc.currentYear == "7-2020")
                {
                    // "7-2020" is handled exactly like "2020", using si2020_Default.
                    linearLayoutmotaghair.Visibility = ViewStates.Gone;

                    if (!chkNoInsurance.Checked)

                        Text_Asasi.Text = Class_calc.calc.si2020_Default.ToString();

                    if (chksi_allowed_Auto.Checked)

                    {
                        Text_Asasi.Text = Class_calc.calc.si2020_Default.ToString();
                        Text_Asasi.Enabled = false;
                    }



                    lbl_Asasi.Text = this.Resources.GetString(Resource.String.tvccy2020_2021);
                    linearLayoutsi_allowed_Auto.Visibility = ViewStates.Visible;
                }
                else if (Class_calc.calc.currentYear == "2019")
                {
                    // "2019" is the one year that shows the Text_Motaghair row and hides the auto
                    // row. Defaults are restored only when no-insurance is off; otherwise both
                    // fields stay at "0".
                    lbl_Asasi.Text = this.Resources.GetString(Resource.String.asasi);
                    linearLayoutmotaghair.Visibility = ViewStates.Visible;
                    linearLayoutsi_allowed_Auto.Visibility = ViewStates.Gone;
                    if (!chkNoInsurance.Checked)
                    {
                        Text_Asasi.Enabled = true;

                        Text_Asasi.Text = Class_calc.calc.asasi_Default.ToString();
                        Text_Motaghair.Text = Class_calc.calc.motaghair_Default.ToString();
                    }

                }
   

            };
        }
        
        /// <summary>
        /// Reads the inputs fresh from the views into calc's static fields and runs the
        /// calculation. TryParse turns a blank or unparsable field into 0, so an empty amount takes
        /// the error branch.
        /// </summary>
        public void CalculteSal()
        {
            EditText netAmount = FindViewById<EditText>(Resource.Id.Text_Amount);
            EditText txtLeg = FindViewById<EditText>(Resource.Id.Text_Legal);
            EditText txtSoc = FindViewById<EditText>(Resource.Id.Text_Social);
            EditText Text_Asasi = FindViewById<EditText>(Resource.Id.Text_Asasi);
            EditText Text_Motaghair = FindViewById<EditText>(Resource.Id.Text_Motaghair);
            EditText propExp = FindViewById<EditText>(Resource.Id.Text_Prof_Tax);

            double.TryParse(propExp.Text.ToString(), out deductions);
            double.TryParse(netAmount.Text.ToString(), out Class_calc.calc.Amount);


            // The amount must be positive; otherwise no calculation runs, a toast asks for a
            // larger amount and focus returns to the amount field.
            if (Class_calc.calc.Amount > 0.0)
            {
                Toast toastAmount = Toast.MakeText(this, this.Resources.GetString(Resource.String.calculating), ToastLength.Short);
                toastAmount.Show();
                double.TryParse(Text_Asasi.Text.ToString(), out Class_calc.calc.asasiTemp);
                double.TryParse(Text_Motaghair.Text.ToString(), out Class_calc.calc.motaghairTemp);
                double.TryParse(txtLeg.Text, out Class_calc.calc.Legal_exemptions);

                // Legal exemptions are capped at the amount: an amount of 5000 with exemptions of
                // 7000 stores 5000.
                if (Class_calc.calc.Legal_exemptions > Class_calc.calc.Amount)
                {
                    Class_calc.calc.Legal_exemptions = Class_calc.calc.Amount;
                }
                
                // validate_asasi_motaghair2019 runs only for "2019", after asasiTemp and
                // motaghairTemp have been parsed.
                if (Class_calc.calc.currentYear=="2019")
                {
                    calc.validate_asasi_motaghair2019();
                }

                // Gross mode passes the deductions on top of the amount (5000 + 200 gives 5200).
                // Net mode first resets calc's values with intialiseCalcValues and passes the
                // amount alone.
                if (Class_calc.calc.calcGrossFlag)
                {
                    calc.Calc_Gross_Sal(Class_calc.calc.Amount + deductions, Class_calc.calc.Legal_exemptions);

                }
                else
                {
                    calc.intialiseCalcValues();
                    calc.Calc_Net_Sal(Class_calc.calc.Amount, Class_calc.calc.Legal_exemptions);
                }
                // ShowRes is started only after the calculation call has returned.
                Intent obj = new Intent(this, typeof(ShowRes));
                StartActivity(obj);
            }

            else
            {
                Toast toastAmount = Toast.MakeText(this, this.Resources.GetString(Resource.String.amount_larger_than_0), ToastLength.Short);
                toastAmount.Show();
                netAmount.RequestFocus();
            }
            }

        /// <summary>
        /// Puts the form back to the current year's defaults, net mode and radioCheckEg. Setting
        /// chkNoInsurance to false fires its handler only if it was checked, and that handler
        /// re-enables the amount fields.
        /// </summary>
        private void btnClear()
        {
            Toast toast = Toast.MakeText(this, this.Resources.GetString(Resource.String.fields_cleared), ToastLength.Short);
            toast.Show();

            EditText netAmount = FindViewById<EditText>(Resource.Id.Text_Amount);
            CheckBox chkNoInsurance = FindViewById<CheckBox>(Resource.Id.checkBoxNoInsurance);
            RadioButton radioCheckEg = FindViewById<RadioButton>(Resource.Id.radioButtonEG);
            RadioButton radioCalcNet = FindViewById<RadioButton>(Resource.Id.radioCalcNet);
            RadioButton radioCalcGross = FindViewById<RadioButton>(Resource.Id.radioCalcGross);
            EditText txtLeg = FindViewById<EditText>(Resource.Id.Text_Legal);
            EditText Text_Asasi = FindViewById<EditText>(Resource.Id.Text_Asasi);
            EditText Text_Motaghair = FindViewById<EditText>(Resource.Id.Text_Motaghair);
            EditText propExp = FindViewById<EditText>(Resource.Id.Text_Prof_Tax);

            netAmount.Text = "";



            if (Class_calc.calc.currentYear == "2019")
            {
                Text_Asasi.Text = Class_calc.calc.asasi_Default.ToString();
                Text_Motaghair.Text = Class_calc.calc.motaghair_Default.ToString();
            }
            else if (Class_calc.calc.currentYear == "2020" || Class_calc.calc.currentYear == "7-2020")
            {
                Text_Asasi.Text = Class_calc.calc.si2020_Default.ToString();
                Text_Motaghair.Text = "0";
            }
            else if (Class_calc.calc.currentYear == "2021")
            {
                // For "2021", Text_Motaghair keeps whatever value it had.
                Text_Asasi.Text = Class_calc.calc.si2021_Default.ToString();
            }

            txtLeg.Text = "";
            propExp.Text = "";
            chkNoInsurance.Checked = false;
            radioCalcNet.Checked = true;
            // The flag is read back from radioCalcGross after radioCalcNet is checked, so it
            // matches what the screen shows.
            Class_calc.calc.calcGrossFlag = radioCalcGross.Checked;
            radioCheckEg.Checked = true;
            calc.GetRes_Calc_egyptians();
            netAmount.RequestFocus();


        }



        public override bool OnCreateOptionsMenu(IMenu menu)
        {

            MenuInflater.Inflate(Resource.Menu.top_options_menu, menu);


            return true;
        }

        /// <summary>
        /// Dispatches menu items: two items open external web pages in a viewer, button1 runs
        /// CalculteSal and button2 runs btnClear. Returning true marks the item as handled, and any
        /// other id goes to the base class.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
       
        
            if (item.ItemId == Resource.Id.action_about)
            {
                var uri = "https://www.facebook.com/tordenix";
                StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri)));
                return true;
            }


            if (item.ItemId == Resource.Id.button1)
            {
                CalculteSal();
                return true;
            }


            if (item.ItemId == Resource.Id.button2)
            {
                btnClear();
                return true;
            }


            if (item.ItemId == Resource.Id.action_contactUs)
            {
                var uri = "https://www.tordenix.example/downloads/SalCalcPro/";
                StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri)));
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// With a connection this requests a banner ad; without one it shows the blocking dialog.
        /// That dialog's Retry calls this method again, so the check repeats until a connection is
        /// found or the user cancels. When the plugin is unsupported, DoIHaveInternet reports true
        /// and the ad is requested.
        /// </summary>
        public void checkNetworkConnection()
        {
            if (CheckInternet.DoIHaveInternet())
            {
                AdView ad = FindViewById<AdView>(Resource.Id.adView);
              
                var adRequest = new AdRequest.Builder().Build();
                ad.LoadAd(adRequest);
            }

            else
                showAlertDialog();

          
        }


        /// <summary>
        /// OnResume also runs right after OnCreate and on every return to the foreground, and it
        /// requests an ad each time without checking connectivity.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            AdView ad = FindViewById<AdView>(Resource.Id.adView);

            var adRequest = new AdRequest.Builder().Build();
            ad.LoadAd(adRequest);
        }


        public void showAlertDialog()
        {
            //Re-call if internet not given
            AlertDialog alertDialog = new AlertDialog.Builder(this).Create();
            alertDialog.SetTitle(CheckInternet.title);
            alertDialog.SetMessage(CheckInternet.message);
            // SetCancelable(false) stops back presses and outside taps from closing the dialog, so
            // the user has to pick Retry or Cancel.
            alertDialog.SetCancelable(false);
            alertDialog.SetButton(CheckInternet.retry, (c, ev) =>
            {
                alertDialog.Dismiss();
                checkNetworkConnection();
            });
            alertDialog.SetButton2(CheckInternet.cancel, (c, ev) =>
            {
                alertDialog.Dismiss();
                // FinishAffinity closes this activity together with the activities below it in the
                // same task.
                FinishAffinity();
            });
            alertDialog.Show();

            return;
        }


       
        /// <summary>
        /// Posts a notification whose tap opens a web page, with count attached in the extras.
        /// Request code 0 with UpdateCurrent means repeated calls reuse one PendingIntent and
        /// replace its extras, and SetAutoCancel removes the notification once it is tapped.
        /// </summary>
        void NotificationShow()
        {
            var uri = "https://www.tordenix.example/downloads/SalCalcPro/notify";
            
            var resultIntent = new Intent(Intent.ActionView, Android.Net.Uri.Parse( uri));
            var bundle = new Bundle();
            bundle.PutInt(COUNT_KEY, count); resultIntent.PutExtras(bundle);

            // Create a TaskStackBuilder object and add the intent to it.
            var resultPendingIntent = AndroidX.Core.App.TaskStackBuilder.Create(this)
                .AddNextIntent(resultIntent)          
                .GetPendingIntent(0, (int)PendingIntentFlags.UpdateCurrent);
            
         
                var builder = new NotificationCompat.Builder(this,CHANNEL_ID)
            
                .SetAutoCancel(true)
                .SetContentIntent(resultPendingIntent)
                .SetContentTitle(this.Resources.GetString(Resource.String.notification_title))
                .SetSmallIcon(Resource.Drawable.tordenix_notificatfion)
                .SetLargeIcon(BitmapFactory.DecodeResource(this.Resources, Resource.Drawable.tordenix_notificatfion))
                .SetContentText(this.Resources.GetString(Resource.String.notification_text))
                ;
                 
            
            
            // Build the notification:
            var notification = builder.Build();
            
            // Get the NotificationManger and notify it with our notification:
            var notificationManager = NotificationManagerCompat.From(this);
            notificationManager.Notify(NOTIFICATION_ID, notification);
            // Incremented after posting, so the first notification from an activity instance
            // carries 1.
            count++;

        }


        void CreateNotificationChannel()
        {
            // On versions below API 26 the builder ignores CHANNEL_ID, so nothing needs creating.
            // Creating a channel whose id already exists doesn't add a second one, so running this
            // on every OnCreate still leaves a single channel.
            if (Build.VERSION.SdkInt < BuildVersionCodes.O)
            {
                // Notification channels are new in API 26 (and not a part of the
                // support library). Don't do anything here if we're < 26. 
                return;
            }
            else
            {
                
                string name = this.Resources.GetString(Resource.String.notification_channel_name);
                String description = this.GetString(Resource.String.notification_channel_description);
                var channel = new NotificationChannel(CHANNEL_ID, name, NotificationImportance.Default)
                {Description = description
                    };
                var notificationManager = (NotificationManager)this.GetSystemService(Android.Content.Context.NotificationService);
                notificationManager.CreateNotificationChannel(channel);
            }

            

        }
    }

}
