using UnityEngine;

namespace LittleEmpire2.Base.Sound
{
    /// <summary>
    /// 音频资源选择
    /// </summary>
    public enum AudioResources
    {
        /// <summary>
        /// Values are implicit by position. Add new cues only at the end so the existing numbers do
        /// not shift.
        /// </summary>
        addresources,
        adorning,
        bad_move,
        bubble,
        build_placing,
        build_up,
        build_fall,
        castle,
        clickbutton,
        coins_collect,
        good_move,
        hero,
        produce1,
        produce2,
        produce3,
        produce4,
        sell,
        reward,
        tavern,
        technology,
        training_finished,
        win,
        win2,
        lose,
        screenup,
        levelup,
        archery,
        turntable,
        drawout_hero1,
        drawout_hero2,
        drawout_item1,
        drawout_item2,
        beach, // 海滩环境音效
        /// <summary>
        /// The three LIUYAN cues follow the count of shots landed, from 1 to 3.
        /// </summary>
        LIUYAN_1, // 打出六连发中的1个
        LIUYAN_2, // 打出六连发中的2个
        LIUYAN_3, // 打出六连发中的3个
    }

    /// <summary>
    /// 音乐资源选择
    /// </summary>
    public enum MusicResources
    {
        /// <summary>
        /// none is 0 and stands for no music.
        /// </summary>
        none,
        city,
        fight,
        beach,
        /// <summary>
        /// Last entry. New tracks go after this one so stored values keep their meaning.
        /// </summary>
        bossfight,  // 深渊战斗音乐
    }
}
