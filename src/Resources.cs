namespace Pos_Move
{
    /// <summary>
    /// The plug-in's strings used by set B's save code (Manage.SaveDetails.cs). Each value is the literal
    /// that set A (Manage.OpenAndSave.cs, Manage.ValidateAndSave.cs) has at the same place of the same statement.
    /// </summary>
    internal static class Resources
    {
        // Messages and captions.
        internal static string EnoughDaratiLong => "Борлуулалтын үнийн дүн, Өртгийн дүн хэт өндөр.";
        internal static string DBHasChangedPleaseRefresh => "Өөрчлөлт хадгалагдаагүй байна. Та өөрчлөлтөө хадгалахын тулд цонхоос гараад НЭГ барааг мөр сонгоод хадгалах НЭГ дахин  шивээд дараа нь жагсаалтын цонхыг дахин ачааллаад Ctrl + F5 дарж харна уу.";
        internal static string CheckingConnection => "Баримт хадгалж байна. Түр хүлээнэ үү...";
        internal static string ErrorAtConfirmingOnlyOnline => "Батлагаажилт цуцлах үйлдэл хийж байна. Түр хүлээнэ үү...";
        internal static string ErrorAtSave => "БАЙНГА болгож байна. Түр хүлээнэ үү...";
        internal static string AreYouSureYouWantToDeleteData => "Та өөрчлөлтөө Хадгалсан эсэхээ шалгаад хэвлэхийг хүсч байгаа бол Тийм, үгүй бол Үгүй гэсэн сонголтыг сонгоно уу";
        internal static string Question => "Санамж";
        internal static string ErrorAtDelData => "Загвар ачааллаж байна. Түр хүлээнэ үү...";
        internal static string PleaseChooseDate => "\n Баримтын огноог сонгоно уу!";
        internal static string IncorrectWarehouse => "\n Агуулах базаас нэг агуулахыг сонгоно уу!";
        internal static string MoneyIncorrect => "\nБичсэн дүнгүүдийг шалгана уу! Сөрөг дүнтэй утга бичсэн байна.";
        internal static string InsufficientFunds => "\nТооллогын дүн бодит дүнгээс бага байна.";
        internal static string PaidAmountIncorrect => "\nЭхний үлдэгдлээс их хэмжээний шилжилт үүсгэхгүй.";
        internal static string ErrorMoneyDistribution => "\nЗөвхөн НӨАТ үлдэгдлээс  их хэмжээний шилжилт үүсгэхгүй.";
        internal static string EnterPremiumCustomerNameTooi => "\nТөлөвлөсөн огноо сонгоно уу!";
        internal static string EnterPremiumCustomerRegno => "\nТөлбөр төлөгдөхөөр төлөвлөсөн мөнгөн дүн ямар ч утгагүй байна.";
        internal static string ErrorCompanyRegnononOrgTypeIsPerson => "\nЖишээ: 1) Мөнгө захиалагчаас бэлнээр авсан, 2) Захиалагчаас мөнгө банкаар орсон - ийг хоёуланг нь бөглөж болохгүй.";
        internal static string xx => ((char)44228).ToString();
        internal static string FromWarehouseCompanyRegNOCanNotBeTheSameAsMyCompany => "Баримт дээр төлөвлөгөөгөөр төлөгдөх хугацаа шаардлагагүй байна. Зөвхөн огноог бичнэ үү!";
        internal static string PleaseEnterForMultipleVATPayerCompanies => "\n НӨАТ тайлан хариуцагчаас сонгоно уу!";
        internal static string PartnerIsRequiredSinceThereIsColsProduct => "\nЗээлийн төрөл сонгоно уу!";
        internal static string PartnerIsRequiredSinceThereIsColsProduct1 => "\nЗээлэх зүйлийн дүнг хамаарал үүсгэж өгнө үү!";
        internal static string NowCantEditCreditValue => "\n Бодит дүн нь цаг үйл явдлын агшинд өөр ажилчны үүсгэсэн зээлийн дүнгээс бага байна: ";
        internal static string AlreadyPaidCreditAmount => "{0:n2}";
        internal static string CantBeSmallerThanConsumerCredit => " төгрөг";
        internal static string FromText => "Сүлжээтэй холбогдсоны дараа дахин оролдоно уу!";
        internal static string DateIsNotInPeriod => "Өмнөх өдрийн баримтаас эхний үлдэгдлийг эхлээд бүртгээд, дараа нь өнөөдрийн баримтад эхний үлдэгдлийг бүртгэнэ үү!";
        internal static string DateIsBeforeLastClosedPeriod => "Сүүлчийн баримтын огнооноос өмнөх огноогоор баримт бүртгэж болохгүй!";
        internal static string CreatedByComputerName => "Computer name: ";
        internal static string ComputerNameMacID => ", POS MAC ADDRESS:";
        internal static string Closed => "";
        internal static string ErrorAtCreatingProductHeader => "\n Агуулах хоорондын шилжүүлэлт үүсгэхэд Header баазад үндсэн датаг үүсгэхэд алдаа гарлаа.Дахин оролдоно уу.";
        internal static string ErrorAtPosMoveitemDelete => "\n Үүсгэсэн мөрүүдийг арилгах явцад алдаа гарлаа: ";
        internal static string ErrorAtPosMoveItemInsert => "\nЭрүүл мэнд обьектийн өртгийн төвийг үүсгэхэд алдаа гарлаа.\n";
        internal static string ta => " = ";
        internal static string ErrorAtPosMoveitemInsert => "\nЭрүүл мэнд обьектийн өртгийн төвийг үүсгэхэд алдаа гарлаа.";
        internal static string ErrorPosMoveitemInsert => "\n Үүсгэсэн зээлийн мөрөөс алдаа гарлаа. ";
        internal static string ErrorAtDeletingPosMoveitem => "\n Агуулах хоорондын шилжүүлэлтийн баримт баталгаажуулах явцад алдаа гарлаа: ";
        internal static string ErrorAtDeletingPosWal => "\nАгуулах хоорондын шилжүүлэлтийг буцаах явцад алдаа гарлаа: ";
        internal static string ErrorAtPosMoveConfirmUpdate => "\nАгуулах хоорондын шилжүүлэлтийн төлөв уусгэлт үүсгэх явцад алдаа гарлаа: ";
        internal static string ErrorAtPosWalUpdate => "\nЭхний үлдэгдлийн дэлгэрэнгүй хадгалах явцад алдаа гарлаа: ";

        // SQL texts. SPPosMove/SPPosWal + id + spppv + id + StoredProcedurePosMoveItemLogs is
        // set A's confirm / cancel-confirm UPDATE with the id written in as a literal.
        internal static string DeleteItemMove => "tmr_day_blocking_calendar_delete @date_hodolgoon";
        internal static string SELbranch_no => "SELECT '004_0000000000' AS MaxBranchNo";
        internal static string SELlastclosedperiod => "SELECT dbo.KernelGetMaxMoveID()";
        internal static string SPPosMove => "UPDATE [dbo].[D01PosMoveHead] SET is_confirmed=1, wrong_confirmed=0, wrong_dsc=NULL, wrong_confirmed_user_id=NULL, wrong_confirmed_time=NULL,last_upd_by= '";
        internal static string SPPosWal => "UPDATE [dbo].[D01PosMoveHead] SET is_confirmed=0, wrong_confirmed=0, wrong_dsc=NULL, wrong_confirmed_user_id=NULL, wrong_confirmed_time=NULL,last_upd_by= '";
        internal static string spppv => " ' WHERE full_id = '";
        internal static string StoredProcedurePosMoveItemLogs => "';";
        internal static string UpsPosMoveOnConfirmT => "EXEC [dbo].[POS_MOVE_UZUULELT_UURCHLOH] @cashAmount, @nonCashAmount, @cashAmountNoVAT, @zeel_usd,@firstremainder_zeelus, @full_id, @user_id, @delete_line_cos_name";
        internal static string UpsPosMoveOnConfirm => "EXEC [dbo].[POS_MOVE_FIRST_ACC_DTL_UPD] @full_id, @accurer_emp_id, @cost_center_id, @zeel_usd,@firstzeelusd_en, @user_id, @delete_line_cos_name";

        // Client-side table, result columns and row filter.
        internal static string mywarehouses => "t_maxid";
        internal static string HDRBranchNo => "HDRBranchNo";
        internal static string MaxBranchNo => "MaxBranchNo";
        internal static string item_id_cost => "is_deleted = false";
        internal static string itemidCol => "diffLineID";
        internal static string SupplierIDCol => "costCenterLineID";
        internal static string unitpriceCol => "mgrCashPrice2";

        // Parameter names.
        internal static string createddate => "@date_hodolgoon";
        internal static string fullid => "@full_id";
        internal static string PosDate => "@moveDate";
        internal static string branch_id => "@from_wh_id";
        internal static string CompanyNameTemp => "@memo";
        internal static string Note => "@refCompanyName";
        internal static string CashAmountTemp => "@cashAmount";
        internal static string NonCashAmountTemp => "@nonCashAmount";
        internal static string CreatedByID => "@user_id";
        internal static string PartnerID => "@spec_id";
        internal static string cart_id => "@cart_id";
        internal static string OrgRegNo => "@proposedPaymentDate";
        internal static string ClientName => "@proposedPaymentCompanyName";
        internal static string offices_number => "@asigned";
        internal static string NDTemp => "@refBankAccount";
        internal static string TransactionDateTemp => "@expiredDate";
        internal static string INTTemp => "@accuser_id";
        internal static string EBarimtIDTemp => "@accCardNumber";
        internal static string suulgats_id => "@suulgats_id";
        internal static string employee_id => "@tat_emp_id";
        internal static string LogDescTemp => "@last_upd_by";
        internal static string itemid => "@diffLineID";
        internal static string SupplierID => "@change_cost_center_line_id";
        internal static string unitprice => "@amount";
        internal static string MyWarehouseID => "@wh_id";
        internal static string AmountTemp => "@nonCashAmount";
        internal static string amountTemp => "@cashAmountNoVAT";
        internal static string WarehouseTempIDTemp => "@cashAmount";
        internal static string PaidCashAmountTemp => "@zeel_usd";
        internal static string my_cashamountTemp => "@firstremainder_zeelus";
        internal static string is_resolveTemp => "@delete_line_cos_name";
        internal static string opos_wal_id => "@accurer_emp_id";
        internal static string pos_wal_id => "@cost_center_id";
        internal static string Au_Due_DateTemp => "@firstzeelusd_en";
    }
}
