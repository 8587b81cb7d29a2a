/*
 * The sale pop-up: offers the car pack picked by gameSetting.saleIdx (pack 0 is car 3 with tyre
 * and rocket 4, pack 1 car 4 with tyre and rocket 5) through the store. A bought pack is owned
 * and equipped, as a restored purchase is.
 */
using UnityEngine;

public class SaleWin : WindowBase
{
    SaleView gameView;

    protected override void Register()
    {
        gameView = (SaleView)view;
        UIEventListener.Get(gameView.closeBt).onClick += OnClose;
        UIEventListener.Get(gameView.buyBt).onClick += OnBuy;
    }

    public override void Show()
    {
        base.Show();
        int saleIdx = Singleton<GameDataManager>.Instance.gameSetting.saleIdx;
        for (int i = 0; i < gameView.packs.Length; i++)
        {
            gameView.packs[i].SetActiveRecursively(i == saleIdx);
        }
    }

    public override void OnEscape()
    {
        Hide();
    }

    void OnClose(GameObject go)
    {
        Hide();
    }

    void OnBuy(GameObject go)
    {
        int saleIdx = Singleton<GameDataManager>.Instance.gameSetting.saleIdx;
        MyAdAndPayTool.Pay(MyAdAndPayTool.PayId[12 + saleIdx], OnBought, null);
    }

    void OnBought(string payId)
    {
        int carID = payId.Equals(MyAdAndPayTool.PayId[12]) ? 3 : 4;
        PlayerData data = Singleton<GameDataManager>.Instance.playerData;
        data.BoughtCar(carID);
        data.carID = carID;
        data.BoughtTyre(carID + 1);
        data.wheelID = carID + 1;
        data.BoughtRocket(carID + 1);
        data.ventID = carID + 1;
        Singleton<GameDataManager>.Instance.Save();
        Singleton<UIScene>.Instance.LoadPlayerCar();
        Hide();
    }
}
