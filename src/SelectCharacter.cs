using UnityEngine;

// キャラクターを選択する
public enum SelectCharacter
{
    /// <summary>
    /// No value is set explicitly, so each entry's number is its position. Unity saves enum fields
    /// as these numbers, so add new entries only at the end. End is 0, the value of an unset field.
    /// </summary>
    End, // 終了
    System,   // システムメッセージ
    Unknown, // 不明
    scissors_kira,   // はさみ キラキラ
    scissors_smile,  // はさみ 笑顔
    scissors_talk,   // はさみ しゃべりながら
    scissors_think,  // はさみ 考えている
    scissors_normal, // はさみ 通常
    bill_kuwa,   // お札 クワッ
    bill_smile,  // お札 笑顔
    bill_talk,   // お札 しゃべりながら
    bill_normal, // お札 通常
    coin_01_smile,  // コイン1 笑顔
    coin_01_talk,   // コイン1 しゃべりながら
    coin_01_think,  // コイン1 考えている
    coin_01_normal, // コイン1 通常
    coin_02_smile,  // コイン2 笑顔
    coin_02_talk,   // コイン2 しゃべりながら
    coin_02_think,  // コイン2 考えている
    coin_02_normal, // コイン2 通常
    hato_normal, // はと 通常
    dog_shock,   // 犬 ショック
    dog_smile,   // 犬 笑顔
    dog_talk,    // 犬 しゃべりながら
    dog_think,   // 犬 考えている
    dog_normal,  // 犬 通常
    woman_cry,   // 女性 泣いている
    woman_smile, // 女性 笑顔
    woman_talk,  // 女性 しゃべりながら
    woman_think, // 女性 考えている
    woman_normal,// 女性 通常
    man_cry,     // 男性 泣いている
    man_smile,   // 男性 笑顔
    man_talk,    // 男性 しゃべりながら
    man_think,   // 男性 考えている
    man_normal   // 男性 通常
}
