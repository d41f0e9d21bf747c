-- The example's script. The host hands it the scene's objects as globals (see README).
print("Managers: " .. tostring(gameManager) .. ", equal to itself: " .. tostring(gameManager == gameManager)
    .. ", to " .. tostring(soundManager) .. ": " .. tostring(gameManager == soundManager))

local Handheld = UnityEngine.Handheld
print("PlayFullScreenMovie: " .. tostring(Handheld.PlayFullScreenMovie("intro.mp4", { r = 0, g = 0, b = 0, a = 1 }, 2, 1)))
Handheld.Vibrate()
print("ActivityIndicatorStyle: " .. Handheld.GetActivityIndicatorStyle())
print("PlayFullScreenMovie(): " .. select(2, pcall(Handheld.PlayFullScreenMovie)))

-- InputEventTrigger's handlers: the host adds them for PointerDown, Drag, PointerClick and Scroll.
-- With them, MicroPhoneInput records from the first press until a click, then plays the clip.
local mic = MicroPhoneInput.getInstance()
local recording = false

function OnPointerDown(x, y)
    print(string.format("InputEventTrigger: down at (%g, %g)", x, y))
    if not recording and MicroPhoneInput.GetMicLength() then
        mic:StartRecord()
        recording = true
    end
end

function OnDrag(dx, dy) print(string.format("InputEventTrigger: drag (%g, %g)", dx, dy)) end

function OnClick(x, y)
    print(string.format("InputEventTrigger: click at (%g, %g)", x, y))
    if recording then
        mic:StopRecord()
        recording = false
        print(string.format("MicroPhoneInput: recorded %.2f s to %s", mic:GetAudioFromFileLenth(), mic:GetSaveFilePath()))
        mic:PlayRecord()
    end
end
function OnScroll(y) print(string.format("InputEventTrigger: scroll %g", y)) end

-- GuideEventFilter calls this once, when the guide's target is clicked.
function OnGuideTarget() print("GuideEventFilter: the guide's target was clicked") end

-- PageView: glides to the third of four pages; the host's drag then turns it.
pageView.smooting = 8
pageView.OnPageChanged = function(page) print("PageView: page " .. page) end
pageView:pageTo(2)

-- PanCamera: the main camera starts above the ground; the host's drag pans it.
panCamera:SetCameraPosition({ x = 0, y = 10, z = -10 })
print("PanCamera: canMove " .. tostring(panCamera.canMove))

-- NoticeController: two notices scroll through the bar, one after the other.
notice:Init()
notice:AddMessage("欢迎来到游戏")
notice:AddMessage("Welcome")

-- Localization: a LocalizatioLanguage text and the title follow a switch of language.
language:SetKey("settings")
print("LocalizatioLanguage: " .. language.KeyString .. " shows " .. DictManager.ParseText(language.KeyString))
LocalizationManager.SwitchLanguage()
LocalizationManager.InitValue(titleText)
print("LocalizationManager: switched to " .. DictManager.Language .. "; the UI layer is " .. LocalizationManager.kUILayerName)
