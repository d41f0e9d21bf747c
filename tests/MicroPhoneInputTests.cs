/*
 * Records through the microphone from Lua over 90 frames. It checks that the saved WAV header
 * matches the file size and that the clip plays back at the recorded length. It then removes every
 * device and checks that recording doesn't start.
 */
using System;
using System.IO;
using LuaInterface;
using UnityEngine;
using Xunit;

public class MicroPhoneInputTests
{
    [Fact]
    public void LuaRecordsAndPlaysAClip()
    {
        LuaState lua = Host.Start();
        lua.DoString("mic = MicroPhoneInput.getInstance() same = mic == MicroPhoneInput.getInstance() mic:StartRecord()");
        Host.Frames(90);
        lua.DoString("mic:StopRecord() length = mic:GetAudioFromFileLenth() mic:PlayRecord()");
        MicroPhoneInput mic = (MicroPhoneInput)lua["mic"];
        Assert.Equal(true, lua["same"]);
        // 90 frames of 1/60 s make 1.5 s; a tolerance of one frame allows for where recording
        // starts and stops.
        Assert.Equal(1.5, (double)lua["length"], 1 / 60.0);
        byte[] wav = File.ReadAllBytes(mic.GetSaveFilePath());
        Assert.Equal("RIFF", System.Text.Encoding.ASCII.GetString(wav, 0, 4));
        // The RIFF size at byte 4 is the file length less 8.
        Assert.Equal(wav.Length - 8, BitConverter.ToInt32(wav, 4));
        // The data size at byte 40 is the length less the 44-byte header.
        Assert.Equal(wav.Length - 44, BitConverter.ToInt32(wav, 40));
        Assert.True(mic.audio.isPlaying);
        Assert.Equal((float)(double)lua["length"], mic.audio.clip.length, 4);

        Microphone.devices = new string[0];
        try
        {
            lua.DoString("has = MicroPhoneInput.GetMicLength() mic:StartRecord()");
            Assert.Equal(false, lua["has"]);
            Assert.False(Microphone.IsRecording(null));
        }
        finally { Microphone.devices = new[] { "Microphone" }; }
        // getInstance takes no argument, so passing one fails.
        Assert.Equal(false, lua.DoString("return pcall(MicroPhoneInput.getInstance, 1)")[0]);
    }
}
