/// <summary>
/// Store payments. The server grants what was bought (e.g. pushes MONTH_CARD_INIT); the client only starts
/// the payment and reports a paid one.
/// </summary>
public class PaymentDataManager
{
    public string tMonthCardProductId = "month_card";

    public void ClickMonthCardBtn()
    {
        Billing.Purchase(tMonthCardProductId, paid =>
        {
            if (!paid)
            {
                Debuger.Log("ClickMonthCardBtn not paid, productId = " + tMonthCardProductId);
                return;
            }
            int cost = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_PAY_MONTH_CARD_COST);
            MyAppflyerWrap.SetPurchase(cost.ToString());
        });
    }
}
