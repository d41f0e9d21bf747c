-- The UI's texts by key, one table a language; ParseText gives the current language's text.
DictManager = {}

DictManager.Language = "Chinese"

local Texts = {
    Chinese = {
        title = "主菜单",
        start = "开始游戏",
        settings = "设置",
    },
    English = {
        title = "Main Menu",
        start = "Start Game",
        settings = "Settings",
    },
}

-- A key with no text in the language gives the key itself.
function DictManager.ParseText(key)
    return Texts[DictManager.Language][key] or key
end

-- Moves to the other language.
function DictManager.SwitchLanguage()
    DictManager.Language = DictManager.Language == "Chinese" and "English" or "Chinese"
end
