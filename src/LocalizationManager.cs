using UnityEngine;

public static class LocalizationManager
{
    /// <summary>
    /// Entries are indexed by TextItems order, so both arrays must keep exactly that order and
    /// length; an insert in one place shifts every later string.
    /// </summary>
    public static readonly string[] engText = new[]
    {
        "Play",  //Play
        "Options",  //Options
        "Quit",  //Quit
        "Player",  //Player
        "Enter your name",  //Enter your name
        "Cases",  //Cases
        "Stats",  //Stats
        "Score",  //Score
        "Kills",  //Kills
        "NOT ENOUGH POINTS",  //NOT ENOUGH POINTS
        "YOU DO NOT HAVE ENOUGHT POINTS TO MAKE THE PURCHASE. YOU CAN WATCH A SHORT VIDEO TO GET EXTRA POINTS.",  //YOU DO NOT HAVE ENOUGHT POINTS TO MAKE THE PURCHASE. YOU CAN WATCH A SHORT VIDEO TO GET EXTRA POINTS.
        "ADDITIONAL POINTS",  //ADDITIONAL POINTS
        "YOU CAN WATCH A SHORT VIDEO TO GET <color=yellow>500 POINTS</color>.",  //YOU CAN WATCH A SHORT VIDEO TO GET 500 POINTS FOR PURCHASING IN SHOP.
        "DOUBLE POINTS",  //DOUBLE POINTS
        "DO YOU WANT TO WATCH A SHORT VIDEO TO <color=yellow>DOUBLE</color> EARNED POINTS?",  //DO YOU WANT TO WATCH A SHORT VIDEO TO DOUBLE EARNED POINTS?
        "INTERNET CONNECTION REQUIRED.",  //INTERNET CONNECTION REQUIRED.
        "Open",  //Open
        "Start",  //Start
        "Bonus points",  //Bonus points
        "Bonus points",  //Bonus points
        "Bonus points",  //Bonus points
        "Key",  //Key
        "Case",  //Case
        "MP5",  //MP5
        "M16",  //M16
        "AUG",  //AUG
        "Not enought keys to open the case. You can watch a short video to get more keys!",  //Not enought keys to open the case. You can watch a short video to get more keys!
        "Controls sensitivity",  //Controls sensitivity
        "Not enought keys",  //Not enought keys
        "Additional keys",  //Additional keys
        "You can watch a short video to get a <color=yellow>key</color>!",  //You can watch a short video to get a key!
        "Fire rate:",  //Fire rate:
        "Damage:",  //Damage:
        "Ammo",  //Ammo
        "Weapon",  //Weapon
        "Misc",  //Misc
        "Knife",  //Knife
        "Desert Eagle",  //Desert Eagle
        "Restore health",  //Restore health
        "Restore armor",  //Restore armor
        "Counter-terrorists win",  //Counter-terrorists win
        "Terrorists win",  //Terrorists win
        "TakeIt",  //TakeIt
        "points",  //points
        "Round",  //Round
		"Enemies",
        "You have obtained a new case!", //You have obtained a new case
        "You must reach <color=yellow>level 5</color> to open this map.", //You must reach level 5 to open this map
        "Your level is too low.", //Your level is too low.
        "Level", //Level
    };

    /// <summary>
    /// Must stay parallel to engText entry for entry.
    /// </summary>
    public static readonly string[] ruText = new[]
    {
        "Играть",  //Play
        "Настройки",  //Options
        "Выход",  //Quit
        "Игрок",  //Player
        "Введите имя",  //Enter your name
        "Кейсы",  //Cases
        "Статистика",  //Stats
        "Очки",  //Score
        "Убийства",  //Kills
        "НЕДОСТАТОЧНО ОЧКОВ",  //NOT ENOUGH POINTS
        "У ВАС НЕ ХВАТАЕТ ОЧКОВ ДЛЯ СОВЕРШЕНИЯ ПОКУПКИ. ВЫ МОЖЕТЕ ПОСМОТРЕТЬ КОРОТКОЕ ВИДЕО ЧТОБЫ ПОЛУЧИТЬ ДОПОЛНИТЕЛЬНЫЕ ОЧКИ.",  //YOU DO NOT HAVE ENOUGHT POINTS TO MAKE THE PURCHASE. YOU CAN WATCH A SHORT VIDEO TO GET EXTRA POINTS.
        "ДОПОЛНИТЕЛЬНЫЕ ОЧКИ",  //ADDITIONAL POINTS
        "ВЫ МОЖЕТЕ ПОСМОТРЕТЬ КОРОТКОЕ ВИДЕО И ПОЛУЧИТЬ <color=yellow>500 ОЧКОВ</color> ДЛЯ ПОКУПОК В МАГАЗИНЕ.",  //YOU CAN WATCH A SHORT VIDEO TO GET <color=yellow>500 POINTS</color> FOR PURCHASING IN SHOP.
        "УДВОЕНИЕ ОЧКОВ",  //DOUBLE POINTS
        "<color=yellow>УДВОИТЬ</color> КОЛИЧЕСТВО ЗАРАБОТАННЫХ ОЧКОВ ПОСМОТРЕВ КОРОТКОЕ ВИДЕО?",  //DO YOU WANT TO WATCH A SHORT VIDEO TO <color=yellow>DOUBLE</color> EARNED POINTS?
        "НЕОБХОДИМО ПОДКЛЮЧЕНИЕ К ИНТЕРНЕТУ.",  //INTERNET CONNECTION REQUIRED.
        "Открыть",  //Open
        "Старт",  //Start
        "Бонусные очки",  //Bonus points
        "Бонусные очки",  //Bonus points
        "Бонусные очки",  //Bonus points
        "Ключ",  //Key
        "Кейс",  //Case
        "MP5",  //MP5
        "M16",  //M16
        "AUG",  //AUG
        "Недостаточно ключей. Хотите посмотреть короткое видео и получить ключ?", //Not enought keys to open the case. You can watch a short video to get more keys!
        "Чувствительность управления",  //Controls sensitivity
        "Недостаточно ключей",  //Not enought keys
        "Дополнительные ключи",  //Additional keys
        "Вы можете посмотреть короткое видео и получить <color=yellow>ключ</color>!",  //You can watch a short video to get a <color=yellow>key</color>!
        "Скорость:",  //Fire rate:
        "Урон:",  //Damage:
        "Патроны",  //Ammo
        "Оружие",  //Weapon
        "Разное",  //Misc
        "Нож",  //Knife
        "Desert Eagle",  //Desert Eagle
        "Восстановить здоровье",  //Restore health
        "Восстановить броню",  //Restore armor
        "Спецназ победил",  //Counter-terrorists win
        "Террористы победили",  //Terrorists win
        "Взять",  //Take
        "очков",  //points
        "Раунд",  //Round
        "Враги",
        "Вы получили новый кейс!", //You have obtained a new case
        "Вам нужно достигнуть <color=yellow>5 уровня</color> чтобы открыть эту карту.", //You must reach level 5 to open this map
        "Твой уровень слишком мал.", //Your level is too low.
        "Уровень", //Level
    };

    /// <summary>
    /// Values are array indices; add new items only together with strings at the same position in
    /// both arrays.
    /// </summary>
    public enum TextItems
    {
        Play,
        Options,
        Quit,
        YourName,
        EnterName,
        Cases,
        Stats,
        Score,
        Kills,
        NotEnoughPoints,
        NotEnoughtPointsText,
        AdditionalPoints,
        AdditionalPointsText,
        DoublePoints,
        DoublePointsText,
        InternetRequire,
        Open,
        Start,
        /// <summary>
        /// Score1 to Score3 share one string but stay separate so item indices line up with
        /// OpenCaseScript's item table.
        /// </summary>
        Score1,
        Score2,
        Score3,
        Key,
        Case,
        Mp5,
        M16,
        Aug,
        NotEnoughtKeysText,
        ControlsSenseTitle,
        NotEnoghtKeys,
        AddKey,
        AddKeyText,
        FireRateTitle,
        DamageTitle,
        AmmunitionTitle,
        WeaponTitle,
        MiscTitle,
        Knife,
        Deagle,
        RestoreHealth,
        RestoreArmor,
        CTWin,
        TerWin,
        TakeIt,
        Points,
        Round,
		Enemies,
        NewCase,
        DustInfo,
        SecretInfo,
        Level,
    }

    /// <summary>
    /// Russian is used only when the system language is Russian; any other language falls back to
    /// English.
    /// </summary>
    public static string GetText(TextItems item)
    {
        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            return ruText[(int) item];
        }
        return engText[(int) item];
    }
}
