/// <summary>
/// Which screen Iap.loadShop opens; game passes shop, buyLevel, buyLitSingleTorch and
/// buyLitAllTorchs.
/// </summary>
public enum shopId
{
	none,
	shop,
	buyTip,
	buyLevel,
	reward,
	buyLitSingleTorch,
	buyLitAllTorchs
}
