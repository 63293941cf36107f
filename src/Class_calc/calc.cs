/*
 * Computes monthly social insurance shares, income tax and net salary from a gross salary, and
 * searches for the gross salary that gives a wanted net salary. The constructor loads the older
 * tax bands and exemptions from an embedded resource set, sets employee and company insurance
 * rates, and sets the newer insurance caps and floors. Callers set currentYear and asasiTemp (plus
 * motaghairTemp and asasi/motaghair for the older rules), then call Calc_Net_Sal or
 * Calc_Gross_Sal. The year string picks both the insurance routine and the tax routine. Most
 * inputs and results are public static fields, so every instance reads and overwrites the same
 * values, and a result lasts only until the next call.
 */
using System;

namespace Class_calc
{
    public class calc
    { 
        /// <summary>
        /// Number of months that the monthly share of the personal exemption is multiplied by when
        /// Calc_Net_Sal fills amount_exempted_personal_applied; with the default of 1 and the newer
        /// 9000 yearly figure, it gives 750.
        /// </summary>
        public static double period = 1;
        public static bool calcGrossFlag = false;
        /// <summary>
        /// Results shared by every instance: the calc methods write band amounts, insurance shares,
        /// taxable amounts and net and gross salary here instead of returning them, so callers read
        /// these fields right after a call.
        /// </summary>
        public static double tax1_amount, tax2_amount, tax3_amount, tax4_amount, discount, final_yearly_tax, discount_applied, monthly_taxable_amount,
            Temp_yearly_taxable_amount, yearly_taxable_amount, yearly_tax, monthly_tax, taxable1_amount,
            taxable2_amount, taxable3_amount, taxable4_amount, amount_exempted_personal_applied,
            Legal_exemptions, Amount, asasi, motaghair, asasiTemp, motaghairTemp, asasiCurrent, motaghairCurrent,
            Net_sal, gross_sal, asasiWorkers_share, motaghairWorkers_share, workers_share, asasiEmployers_share,
            motaghairEmployers_share, employers_share;
        /// <summary>
        /// Per-instance rates for the older two-part insurance, set by whichever GetRes_Calc_*
        /// method ran last; changing them on one instance leaves other instances unchanged, unlike
        /// the static 2020 rates.
        /// </summary>
        private double motaghair_company_percentage, motaghair_employee_percentage, asasi_company_percentage,
            asasi_employee_percentage;
        /// <summary>
        /// Selects the rules: "2019", "2020", "7-2020" and "2021" are the only values the branches
        /// test; any other value makes Calc_soc_Ins and Calc_Net_Sal do nothing and leaves earlier
        /// results in place.
        /// </summary>
        public static string currentYear;
        /// <summary>
        /// When true, validate_si2020 replaces the entered insured wage with the gross salary minus
        /// the si_allowed fraction.
        /// </summary>
        public static bool si_allowed_Auto = false;
        /// <summary>
        /// Yearly exemptions for the older tax rules, read from resources: the personal one comes
        /// off the floored yearly income first, and the bracket one comes off after that.
        /// </summary>
        public static double amount_exempted_personal;
        private static double amount_exempted;
        public static double amount_exempted_tax_bracket;
        /// <summary>
        /// Older tax bands: tax1, tax2 and tax3 act as band widths taxed at their percentages, and
        /// tax4 is the yearly taxable amount above which the top rate applies; each discount is a
        /// fraction taken off the whole yearly tax.
        /// </summary>
        private static double tax1, tax1_percentage, tax1_discount;
        private static double tax2, tax2_percenatge, tax2_discount;
        private static double tax3, tax3_percenatge, tax3_discount;
        private static double tax4, tax4_percenatge;
        /* year 2019 insurance initialisation */
        public static double asasi_Default, motaghair_Default, asasi_Min, motaghair_Min;
        /* year 2020 insurance initialisation */
        public static double si2020_Default, si2020_Min, worker_percentage2020, company_percentage2020;
        public static double si_allowed;  // for both 2020 and 2021. percentange of si_allowed to be deducted from gross_sal  

        /* next year 2021 insurance */
        public static double si2021_Default, si2021_Min;
        /// <summary>
        /// Fixed yearly figures used by the "7-2020" and "2021" tax path: a personal exemption, a
        /// zero-rate first bracket of 15000, band starts tax1 to tax5 with their rates, and limits
        /// above 600000 that change the fixed base added in Calc_Net_Sal_7_2020.
        /// </summary>
        class calc72020
        {
            public static double   /* calc after 01/07/2020 */
             amount_exempted_personal = 9000, amount_exempted_tax_bracket = 15000, tax1_limit = 600000,
             tax2_limit = 700000, tax3_limit = 800000, tax4_limit = 900000, tax5_limit = 1000000,
             tax1 = 30000, tax1_percentage = 0.025, tax2 = 45000, tax2_percentage = 0.1, tax3 = 60000, tax3_percentage = 0.15,
             tax4 = 200000, tax4_percentage = 0.2, tax5 = 400000, tax5_percentage = 0.225, tax6 = 600000, tax6_percentage = 0.25;
        }
    

    /// <summary>
    /// Loads settings in order: resource tax values, the default rates, then the newer insurance
    /// caps. Calling GetRes_Calc_over_60 or GetRes_Calc_foreigners afterwards switches the rates,
    /// because the later call overwrites them.
    /// </summary>
    public calc()
    {
        GetRes_Calc2019();
        GetRes_Calc_egyptians();
        getResInsurance2020();
    }

    public void GetRes_Calc2019()
        {
            // Each value is read by key from the embedded resource set; double.TryParse sets the
            // field to 0 when a key is missing or its text does not parse in the current culture,
            // so such an entry leaves that band or exemption at 0.
            System.Resources.ResourceManager sc = new System.Resources.ResourceManager("SalCalcEG.ResourceCalc", System.Reflection.Assembly.GetExecutingAssembly());
            double.TryParse(sc.GetString("amount_exempted_personal"), out amount_exempted_personal);
            double.TryParse(sc.GetString("amount_exempted_tax_bracket"), out amount_exempted_tax_bracket);
            amount_exempted = amount_exempted_tax_bracket + amount_exempted_personal;
            double.TryParse(sc.GetString("asasi_Default"), out asasi_Default);
            double.TryParse(sc.GetString("motaghair_Default"), out motaghair_Default);
            double.TryParse(sc.GetString("asasi_Min"), out asasi_Min);
            double.TryParse(sc.GetString("motaghair_Min"), out motaghair_Min);
            double.TryParse(sc.GetString("tax1"), out tax1);
            double.TryParse(sc.GetString("tax1_discount"), out tax1_discount);
            double.TryParse(sc.GetString("tax1_percentage"), out tax1_percentage);
            double.TryParse(sc.GetString("tax2"), out tax2);
            double.TryParse(sc.GetString("tax2_discount"), out tax2_discount);
            double.TryParse(sc.GetString("tax2_percenatge"), out tax2_percenatge);
            double.TryParse(sc.GetString("tax3"), out tax3);
            double.TryParse(sc.GetString("tax3_discount"), out tax3_discount);
            double.TryParse(sc.GetString("tax3_percenatge"), out tax3_percenatge);
            double.TryParse(sc.GetString("tax4"), out tax4);
            double.TryParse(sc.GetString("tax4_percenatge"), out tax4_percenatge);
        }
        /// <summary>
        /// Clears the band and discount fields because Calc_Net_Sal_2019 writes only the fields its
        /// branch uses; for example, a top-band run sets no discount, so a discount from an earlier
        /// lower-band run would still be visible without this reset.
        /// </summary>
        public void intialiseCalcValues() {
            discount = 0;
            discount_applied = 0;
            taxable4_amount = 0;
            tax4_amount = 0;
            taxable3_amount = 0;
            tax3_amount = 0;
            taxable2_amount = 0;
            tax2_amount = 0;
            taxable1_amount = 0;
            tax1_amount = 0;
        }
    // current 2020 insurance vlaues should be updated by Egyptionn laws
    public void getResInsurance2020() {
            // si_allowed is the fraction taken off the gross in auto mode, and each year's pair is
            // the cap and the floor on the insured wage.
            si_allowed = 0.20;         
            si2020_Default = 7000;
            si2020_Min = 1000;
            
            si2021_Default = 8100;  // 2021 si values
            si2021_Min = 1200;  // 2021 si values
        }
    public void GetRes_Calc_egyptians()
        { // percentages of insurances for egyptains
            // Sets the asasi and motaghair rates for the older scheme and the single worker and
            // company rates for the newer one; each GetRes_Calc_* method sets all six, so
            // switching between them never leaves mixed rates.
            asasi_company_percentage = 0.26;
            asasi_employee_percentage = 0.14;
            motaghair_company_percentage = 0.24;
            motaghair_employee_percentage = 0.11;
            worker_percentage2020 = 0.11;
            company_percentage2020 = 0.1875;
        }
    /// <summary>
    /// Sets the same six rates with lower values; because the two 2020 rates are static, this
    /// changes them for every instance.
    /// </summary>
    public void GetRes_Calc_over_60() {
            asasi_company_percentage = 0.07;
            asasi_employee_percentage = 0.01;
            motaghair_company_percentage = 0.07;
            motaghair_employee_percentage = 0.01;
            worker_percentage2020 = 0.01;
            company_percentage2020 = 0.0475;
        }
    /// <summary>
    /// Every employee rate is 0, so workers_share becomes 0 and only the company share is charged.
    /// </summary>
    public void GetRes_Calc_foreigners()
        {
            asasi_company_percentage = 0.03;
            asasi_employee_percentage = 0;
            motaghair_company_percentage = 0.03;
            motaghair_employee_percentage = 0;
            worker_percentage2020 = 0 ;
            company_percentage2020 = 0.03;
        }

        #region calc2020_functions
        /// <summary>
        /// "2019" uses the two-part rule; "2020" and "7-2020" share the 2020 cap and floor, and
        /// "2021" runs the same routine with its own cap and floor.
        /// </summary>
        public void Calc_soc_Ins(double Gross_Sal) {
            if (currentYear=="2019") {
                Calc_soc_Ins2019(Gross_Sal);
            }
            else if (currentYear == "2020" || currentYear == "7-2020") {   // the values valid after July 1st 2020
                Calc_soc_Ins2020(Gross_Sal, si2020_Default, si2020_Min);  
            }
            else if (currentYear == "2021") {
                Calc_soc_Ins2020(Gross_Sal, si2021_Default, si2021_Min);
            }
        }
        /// <summary>
        /// Splits the gross into an asasi part up to asasi and a motaghair part up to motaghair,
        /// each with its own rates; it reads asasi and motaghair as already set, for example by
        /// validate_asasi_motaghair2019.
        /// </summary>
        public void Calc_soc_Ins2019(double Gross_Sal)
        {
            // When both insured parts are zero, every share is zeroed so no earlier result carries
            // into the tax.
            if ((asasi + motaghair) > 0)
            {
                if (Gross_Sal <= asasi)
                {
                    workers_share = Gross_Sal * asasi_employee_percentage;
                    employers_share = Gross_Sal * asasi_company_percentage;
                    asasiCurrent = Gross_Sal;
                    motaghairCurrent = 0;
                    asasiWorkers_share = workers_share;
                    motaghairWorkers_share = 0 ;
                    asasiEmployers_share = employers_share;
                    motaghairEmployers_share = 0;
                }
                else if (Gross_Sal < (asasi + motaghair)) {
                    asasiCurrent = asasi;
                    motaghairCurrent = Gross_Sal - asasi;
                    asasiWorkers_share = asasiCurrent * asasi_employee_percentage;
                    motaghairWorkers_share = (Gross_Sal - asasiCurrent) * motaghair_employee_percentage;
                    workers_share = asasiWorkers_share + motaghairWorkers_share;
                    asasiEmployers_share = asasiCurrent * asasi_company_percentage;
                    motaghairEmployers_share = (Gross_Sal - asasiCurrent) * motaghair_company_percentage;
                    employers_share = asasiEmployers_share + motaghairEmployers_share;
                }
                else if (Gross_Sal >= (asasi + motaghair)) {
                    asasiCurrent = asasi;
                    motaghairCurrent = motaghair;
                    asasiWorkers_share = asasiCurrent * asasi_employee_percentage;
                    motaghairWorkers_share = motaghairCurrent * motaghair_employee_percentage;
                    workers_share = asasiWorkers_share + motaghairWorkers_share;
                    asasiEmployers_share = asasiCurrent * asasi_company_percentage;
                    motaghairEmployers_share = motaghairCurrent * motaghair_company_percentage;
                    employers_share = asasiEmployers_share + motaghairEmployers_share;
                }
            } else
            {
                workers_share = 0;
                employers_share = 0;
                asasiCurrent = 0;
                motaghairCurrent = 0;
                asasiWorkers_share = 0;
                motaghairWorkers_share = 0;
                asasiEmployers_share = 0;
                motaghairEmployers_share = 0;
            }
        }
        /// <summary>
        /// A single insured wage, asasi as set by validate_si2020, is multiplied by the flat 2020
        /// rates. Example: asasiTemp 5000, gross 6000, cap 7000 and floor 1000 keep asasi at 5000,
        /// so workers_share is 550 and employers_share is 937.5.
        /// </summary>
        public void Calc_soc_Ins2020(double Gross_Sal, double si_Default, double si_Min)
        {
            validate_si2020(Gross_Sal, si_Default, si_Min);
            if (asasi > 0)
            {
                asasiCurrent = asasi;
                workers_share = asasiCurrent * worker_percentage2020;
                employers_share = asasiCurrent * company_percentage2020;
            }
            else {
                workers_share = 0;
                employers_share = 0;
                asasiCurrent = 0;
            }
        }

        /// <summary>
        /// Turns asasiTemp into the insured wage: 0 if nothing is entered or the gross is under the
        /// floor, otherwise limited to the gross and then clamped between si_Min and si_Default.
        /// </summary>
        public void validate_si2020(double grossSal, double si_Default, double si_Min)
        {
            asasi = asasiTemp;
            if (asasi <= 0 || grossSal < si_Min)
            {
                asasi = 0;  
                return;
            }
            else if (asasi > grossSal)
            {
                asasi = grossSal;
            }
            if (asasi > si_Default)
            {
                asasi = si_Default;
            }
            else if (asasi < si_Min)
            {
                asasi = si_Min;
            }
            // adding si_allowed
            if (si_allowed_Auto)  // auto means it is a deduction from gross_Sal
            {
                // Auto mode ignores the entered wage: gross 10000 gives 8000 after the 20%
                // si_allowed and is capped to 7000 for 2020, while gross 1100 gives 880, which is
                // raised to 1000. The early return above means this runs only when asasiTemp is
                // positive and the gross reaches the floor.
                asasi = grossSal;
                asasi *= (1 - si_allowed);
                // validating si_allowed
                if (asasi < si_Min)
                {
                    asasi = si_Min;
                }
                else if (asasi > si_Default)
                {
                    asasi = si_Default;
                }
            }
        }
        
        /// <summary>
        /// Runs insurance first, then computes taxable monthly income, the yearly taxable amount
        /// after both exemptions, banded tax with a discount, and finally the monthly tax and net
        /// salary.
        /// </summary>
        public void Calc_Net_Sal_2019(double Temp_Gross_Sal, double Temp_Legal_exemptions)
        {
            Calc_soc_Ins(Temp_Gross_Sal);
            // Calc Taxable amount
            monthly_taxable_amount = Temp_Gross_Sal - workers_share - Temp_Legal_exemptions;
            // Yearly income is floored to a multiple of 10 before the personal exemption is taken
            // off: monthly 3333.33 gives 39999.96, which floors to 39990.
            Temp_yearly_taxable_amount = Math.Floor((monthly_taxable_amount * 12.0) / 10.0) * 10.0 - amount_exempted_personal;
            if (Temp_yearly_taxable_amount < 0)
            {
                Temp_yearly_taxable_amount = 0;
                yearly_taxable_amount = 0;
            }
            else
            {
                yearly_taxable_amount = Temp_yearly_taxable_amount - amount_exempted_tax_bracket;
                if (yearly_taxable_amount < 0) {
                    yearly_taxable_amount = 0;
                }
            }
            // Calc Tax on the taxable portion of the amount
            if (yearly_taxable_amount > tax4)
            {
                taxable4_amount = (yearly_taxable_amount - tax4);
                tax4_amount = taxable4_amount * tax4_percenatge;
                yearly_tax = tax4_amount;
                taxable3_amount = tax3;
                tax3_amount = tax3 * tax3_percenatge;
                yearly_tax = yearly_tax + tax3_amount;
                taxable2_amount = tax2;
                tax2_amount = tax2 * tax2_percenatge;
                yearly_tax += tax2_amount;
                taxable1_amount = tax1;
                tax1_amount = tax1 * tax1_percentage;
                yearly_tax += tax1_amount;
                final_yearly_tax = yearly_tax;

            }
            else if (yearly_taxable_amount > (tax2 + tax1))
            {
                taxable1_amount = tax1;
                tax1_amount = tax1 * tax1_percentage;
                yearly_tax = tax1_amount;
                taxable2_amount = tax2;
                tax2_amount = tax2 * tax2_percenatge;
                yearly_tax += tax2_amount;
                taxable3_amount = yearly_taxable_amount - tax1 - tax2;
                tax3_amount = taxable3_amount * tax3_percenatge;
                yearly_tax += tax3_amount;
                discount = yearly_tax * tax3_discount;
                final_yearly_tax = yearly_tax - discount;
                discount_applied = tax3_discount;
            }
            else if (yearly_taxable_amount > tax1)
            {
                taxable1_amount = tax1;
                tax1_amount = tax1 * tax1_percentage;
                yearly_tax = tax1_amount;
                taxable2_amount = (yearly_taxable_amount - tax1);
                tax2_amount = taxable2_amount * tax2_percenatge;
                yearly_tax += tax2_amount;
                discount = yearly_tax * tax2_discount;
                final_yearly_tax = yearly_tax - discount;
                discount_applied = tax2_discount;
            }
            else if (yearly_taxable_amount > 0)
            {
                taxable1_amount = yearly_taxable_amount;
                tax1_amount = yearly_taxable_amount * tax1_percentage;
                yearly_tax = tax1_amount;
                discount = yearly_tax * tax1_discount;
                final_yearly_tax = yearly_tax - discount;
                discount_applied = tax1_discount;
            }
            else
            {
                yearly_tax = 0;
                final_yearly_tax = 0;
            }
            // Show final
            gross_sal = Amount;
            monthly_tax = final_yearly_tax / 12.0;
            Net_sal = monthly_taxable_amount - monthly_tax + Temp_Legal_exemptions;
        }

        /// <summary>
        /// "2019" and "2020" use the older resource bands, even though Calc_soc_Ins gives "2020"
        /// the newer insurance; "7-2020" and "2021" use the fixed newer bands. Both paths then
        /// record the monthly personal exemption times period.
        /// </summary>
        public void Calc_Net_Sal(double Temp_Gross_Sal, double Temp_Legal_exemptions)
        {
            if (currentYear == "2020" || currentYear=="2019")
            {
                Calc_Net_Sal_2019(Temp_Gross_Sal, Temp_Legal_exemptions);
                amount_exempted_personal_applied = amount_exempted_personal / 12 * period;
            }
           else if(currentYear == "2021" || currentYear == "7-2020") 
            {
                Calc_Net_Sal_7_2020(Temp_Gross_Sal, Temp_Legal_exemptions);
                amount_exempted_personal_applied = calc72020.amount_exempted_personal / 12 * period;
            }
        }
        /// <summary>
        /// The personal exemption comes off the floored yearly income, but the 15000 bracket stays
        /// in the amount and is taxed at zero by the band table; there is no discount, so
        /// final_yearly_tax equals yearly_tax.
        /// </summary>
        public void Calc_Net_Sal_7_2020(double Temp_Gross_Sal, double Temp_Legal_exemptions)
        {
                Calc_soc_Ins(Temp_Gross_Sal);
                // Calc Taxable amount
                monthly_taxable_amount = Temp_Gross_Sal - workers_share - Temp_Legal_exemptions;
                Temp_yearly_taxable_amount = Math.Floor((monthly_taxable_amount * 12.0) / 10.0) * 10.0 - calc72020.amount_exempted_personal;
                if (Temp_yearly_taxable_amount < 0)
                {
                    Temp_yearly_taxable_amount = 0;
                    yearly_taxable_amount = 0;
                }
                else
                {
                    yearly_taxable_amount = Temp_yearly_taxable_amount;     // tax_exempted will be included in the tax_brackets by -15000
                }
                // Calc Tax on the taxable portion of the amount
            if((yearly_taxable_amount - calc72020.amount_exempted_tax_bracket) > 0)  {
            // Above 600000, every branch keeps the 25% rate over tax5 but adds a larger fixed base
            // for each higher limit, so the branches must test from the largest limit down.
            if (yearly_taxable_amount > calc72020.tax5_limit)
            {
                yearly_tax = (yearly_taxable_amount - calc72020.tax5) * calc72020.tax6_percentage + 90000;
            }
            else if (yearly_taxable_amount > calc72020.tax4_limit)
            {
                yearly_tax = (yearly_taxable_amount - calc72020.tax5) * calc72020.tax6_percentage + 85000;
            }
            else if (yearly_taxable_amount > calc72020.tax3_limit)
            {
                yearly_tax = (yearly_taxable_amount - calc72020.tax5) * calc72020.tax6_percentage + 82000;
            }
            else if (yearly_taxable_amount > calc72020.tax2_limit)
            {
                yearly_tax = (yearly_taxable_amount - calc72020.tax5) * calc72020.tax6_percentage + 79750;
            }
            else if (yearly_taxable_amount > calc72020.tax1_limit)
            {
                yearly_tax = (yearly_taxable_amount - calc72020.tax5) * calc72020.tax6_percentage + 77500;
            }
            else if (yearly_taxable_amount > calc72020.tax5)
            {
                yearly_tax = (yearly_taxable_amount - calc72020.tax5) * calc72020.tax6_percentage + 77125;
            }
            else if (yearly_taxable_amount > calc72020.tax4)
            {
                yearly_tax = (yearly_taxable_amount - calc72020.tax4) * calc72020.tax5_percentage + 32125;
            }
            else if (yearly_taxable_amount > calc72020.tax3)
            {
                yearly_tax = (yearly_taxable_amount - calc72020.tax3) * calc72020.tax4_percentage + 4125;
            }
            else if (yearly_taxable_amount > calc72020.tax2)
            {
                yearly_tax = (yearly_taxable_amount - calc72020.tax2) * calc72020.tax3_percentage + 1875;
            }
            else if (yearly_taxable_amount > calc72020.tax1)
            {
                yearly_tax = (yearly_taxable_amount - calc72020.tax1) * calc72020.tax2_percentage + 375;
            }
            else if (yearly_taxable_amount > calc72020.amount_exempted_tax_bracket)
            {
                yearly_tax = (yearly_taxable_amount - calc72020.amount_exempted_tax_bracket) * calc72020.tax1_percentage;
              } 
            }
            else
            {
                // A yearly taxable amount of 15000 or less pays no tax.
                yearly_tax = 0;
            }
                // Show final
                gross_sal = Amount;
                final_yearly_tax = yearly_tax;
                monthly_tax = yearly_tax / 12.0;
                Net_sal = monthly_taxable_amount - monthly_tax + Temp_Legal_exemptions;
        }

        #endregion

        /// <summary>
        /// Copies both entered parts into asasi and motaghair and caps each at its resource
        /// default, with no floor; Calc_soc_Ins2019 reads only these copied values.
        /// </summary>
        public void validate_asasi_motaghair2019()
        { // used only in before last July update
            asasi = asasiTemp;
            motaghair = motaghairTemp;
            if (asasiTemp > asasi_Default)
            {
                asasi = asasi_Default;
            }
            if (motaghairTemp > motaghair_Default)
            {
                motaghair = motaghair_Default;
            }
        }
        
        /// <summary>
        /// Finds the gross for a wanted net by repeated forward runs: it starts with the gross
        /// equal to the target and adds the remaining shortfall to the guess until the net reaches
        /// the target. Example: if a target of 5000 first yields 4500, the next guess is 5500, and
        /// the steps then shrink.
        /// </summary>
        public void Calc_Gross_Sal(double Temp_Net_Sal, double Temp_Legal_exemptions)
        {
            // Rounding the target to cents lets the loop compare whole-cent shortfalls.
            Temp_Net_Sal = Math.Round(Temp_Net_Sal, 2, MidpointRounding.AwayFromZero);
            Calc_soc_Ins(asasiTemp + motaghairTemp);
            Net_sal = 0;  // important to intialize it everytime in the calc fn.
            Calc_Net_Sal(Temp_Net_Sal, Temp_Legal_exemptions);           // First run
            double Temp_Inc;
            Temp_Inc = Math.Round(Temp_Net_Sal - Net_sal, 2, MidpointRounding.AwayFromZero);
            double result_Sal;
            result_Sal = Temp_Net_Sal;
            // Stops once the rounded shortfall is zero or negative, so the found gross gives a net
            // at or slightly above the target and never more than half a cent below it.
            while (Temp_Inc > 0)
            {
                result_Sal = result_Sal + Temp_Inc;
                Calc_Net_Sal(result_Sal, Temp_Legal_exemptions);  // adjusted run
                Temp_Inc = Math.Round(Temp_Net_Sal - Net_sal, 2, MidpointRounding.AwayFromZero);
            } // run the calc one more time  since calc_Sal_net will not intialise the following values
            intialiseCalcValues();
            Calc_Net_Sal(result_Sal, Temp_Legal_exemptions);
            // Set after the final run because each Calc_Net_Sal run overwrites gross_sal with
            // Amount.
            gross_sal = result_Sal;
        }
    }
}
