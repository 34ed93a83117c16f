/// <summary>
/// Plain container of text values with no behaviour of its own. Every value, including the distance
/// and each tonnage price, is held as a string, so callers must parse numbers themselves, and any
/// property stays null until assigned.
/// </summary>
public class Info
{
    public string Result { get; set; }
    public string Message { get; set; }
    public string Distance { get; set; }
    public string Price { get; set; }
    public string PriceTon1 { get; set; }
    public string PriceTon1_4 { get; set; }
    public string PriceTon2_5 { get; set; }
    public string PriceTon3_5 { get; set; }
    public string PriceTon5 { get; set; }
    public string PriceTon5_5 { get; set; }
    public string PriceTon11 { get; set; }
    public string PriceTon18 { get; set; }
    public string PriceTon25 { get; set; }
    public string PriceTonCntr { get; set; }
    public string PriceTonDamas { get; set; }
    public string PriceTonLabo { get; set; }
    public string PriceTonBike { get; set; }
}
