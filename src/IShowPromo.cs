/// <summary>
/// Told by PromoManager when its promo panel has been clicked or closed.
/// </summary>
public interface IShowPromo
{
    void OnPromoClosed();
}
