/// <summary>
/// Ending identifiers: None is -1, and no member has 0, which is the value of an unset field.
/// </summary>
public enum EndingName
{
    None = -1,
    Soyoung_White_Chrysanthemum = 1,
    Soyoung_Hyacinth = 2,
    Soyoung_Ivy = 3,
    Seongah_Tuberose = 4,
    Seongah_Ebony = 5,
    Jihyeon_Dandelion = 6,
    Jihyeon_Althaea = 7,
    Huimin_Yew = 8,
    jimin_jasmine = 9,
    jimin_marguerite = 10
}
