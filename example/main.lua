-- The example's script. The host hands it the scene's objects as globals (see README).
print("Managers: " .. tostring(gameManager) .. ", equal to itself: " .. tostring(gameManager == gameManager)
    .. ", to " .. tostring(soundManager) .. ": " .. tostring(gameManager == soundManager))

local Handheld = UnityEngine.Handheld
print("PlayFullScreenMovie: " .. tostring(Handheld.PlayFullScreenMovie("intro.mp4", { r = 0, g = 0, b = 0, a = 1 }, 2, 1)))
Handheld.Vibrate()
print("ActivityIndicatorStyle: " .. Handheld.GetActivityIndicatorStyle())
print("PlayFullScreenMovie(): " .. select(2, pcall(Handheld.PlayFullScreenMovie)))
