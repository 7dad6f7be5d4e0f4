/*
 * Static hub for character-customisation events: any script calls a raiser such as ChooseItem, and
 * every handler attached to the matching On… event runs with the same arguments, so senders and
 * listeners never reference each other. Each raiser first checks that at least one handler is
 * attached, so raising an event with no listeners does nothing. Because the events are static, a
 * handler stays attached until it is removed with -=, so subscribers need to detach themselves
 * when they go away.
 */
using UnityEngine;
using System.Collections.Generic;
using Soomla.Store;


public static class CharacterEvents {

    public static event LoadOptionsAction OnLoadOptions;
    public delegate void LoadOptionsAction(CharacterType type);

    public static event ChooseItemAction OnChooseItem;
    public delegate void ChooseItemAction(CharacterItem item);

    public static event ChooseLockedAction OnChooseLocked;
    public delegate void ChooseLockedAction(CharacterItem item);

    public static event ClearItemAction OnClearItem;
    public delegate void ClearItemAction(CharacterType type);

    public static event ShowItemAction OnShowItem;
    public delegate void ShowItemAction(CharacterItem item);

    public static event ResetAction OnReset;
    public delegate void ResetAction(CharacterSex sex);

    public static event UnlockAction OnUnlock;
    public delegate void UnlockAction(CharacterItem item);

    public static event EquipAction OnEquip;
    /// <summary>
    /// Equip carries the item's string id rather than the item itself, along with its type and
    /// whether it is now equipped or taken off.
    /// </summary>
    public delegate void EquipAction(string id, CharacterType type, bool equipped);

    public static event SaveAction OnSave;
    /// <summary>
    /// Save hands over the whole build, one item per CharacterType key, so listeners receive every
    /// slot in a single call.
    /// </summary>
    public delegate void SaveAction(Dictionary<CharacterType, CharacterItem> build);

    public static event SaveColorAction OnSaveColor;
    /// <summary>
    /// SaveColor and SetColor carry the same two values in opposite order, so a handler must match
    /// the parameter order of the delegate it subscribes to.
    /// </summary>
    public delegate void SaveColorAction(CharacterItem item, Color color);

    public static event SetColorAction OnSetColor;
    public delegate void SetColorAction(Color color, CharacterItem item);

    public static event ChangeAvatarAction OnChangeAvatar;
    public delegate void ChangeAvatarAction(AvatarFacing facing);

    /// <summary>
    /// Every raiser below has the same shape: it skips when the event is null and otherwise invokes
    /// all handlers in the order they were added.
    /// </summary>
    public static void LoadOptions(CharacterType type)
    {
        if (OnLoadOptions != null)
        {
            OnLoadOptions(type);
        }
    }

    public static void ChooseItem(CharacterItem item)
    {
        if (OnChooseItem != null)
        {
            OnChooseItem(item);
        }
    }

    public static void ChooseLocked(CharacterItem item)
    {
        if (OnChooseLocked != null)
        {
            OnChooseLocked(item);
        }
    }

    public static void ClearItem(CharacterType type)
    {
        if (OnClearItem != null)
        {
            OnClearItem(type);
        }
    }

    public static void ShowItem(CharacterItem item)
    {
        if (OnShowItem != null)
        {
            OnShowItem(item);
        }
    }

    public static void Reset(CharacterSex sex)
    {
        if (OnReset != null)
        {
            OnReset(sex);
        }
    }

    public static void Unlock(CharacterItem item)
    {
        if (OnUnlock != null)
        {
            OnUnlock(item);
        }
    }

    public static void Equip(string id, CharacterType type, bool equipped)
    {
        if (OnEquip != null)
        {
            OnEquip(id, type, equipped);
        }
    }

    public static void Save(Dictionary<CharacterType, CharacterItem> build)
    {
        if (OnSave != null)
        {
            OnSave(build);
        }
    }

    public static void SaveColor(CharacterItem item, Color color)
    {
        if (OnSaveColor != null)
        {
            OnSaveColor(item, color);
        }
    }

    public static void SetColor(Color color, CharacterItem item)
    {
        if (OnSetColor != null)
        {
            OnSetColor(color, item);
        }
    }

    public static void ChangeAvatar(AvatarFacing facing)
    {
        if (OnChangeAvatar != null)
        {
            OnChangeAvatar(facing);
        }
    }
}
