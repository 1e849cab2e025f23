using Petito_Share.ClientServerPacket.ShareFormat;
using System.Collections.Generic;
using static Petito_Share.Petito_Enum;

namespace Petito_Share.Interface
{
    public interface IShop
    {
        // 기본적으로 shop 테이블 번호와 동일 시킴
        int Uid { get; set; }
        // diamond, cent
        ShopPriceTypes ShopPriceType { get; set; }
        // free, cash, coin, space, random
        ShopProductTypes ShopProductType { get; set; }
        // 획득하는 아이템 목록. 한개의 아이템이여도 항상 List형태로.
        List<RewardItem> AcquireRewardList { get; set; }
    }
}
