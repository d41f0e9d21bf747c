/*
 * Records the default microphone into a clip, writes the recorded samples after a 44-byte PCM WAV
 * header to record.wav under the persistent data path, and reads that file back for its length or
 * for playback. StopRecord acts only while the microphone is recording, so StartRecord has to run
 * first. GetAudioFromFileLenth and PlayRecord read fields at fixed offsets of the header that
 * StopRecord writes.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// 录音: records the microphone to a mono 16-bit WAV file and plays it back.
/// </summary>
public class MicroPhoneInput : MonoBehaviour
{
    private static MicroPhoneInput m_instance;

    // 最长录音秒数和采样率
    private const int RECORD_TIME = 30;
    private const int FREQUENCY = 8000;
    private const int HEADER_SIZE = 44;

    public AudioSource _audio;
    public AudioSource audio;

    public static MicroPhoneInput getInstance()
    {
        if (m_instance == null)
        {
            // AddComponent runs Awake at once on this active object, and Awake sets m_instance
            // before the return below.
            GameObject go = new GameObject("MicroPhoneInput");
            go.AddComponent<AudioSource>();
            go.AddComponent<MicroPhoneInput>();
        }
        return m_instance;
    }

    public void Awake()
    {
        m_instance = this;
        _audio = GetComponent<AudioSource>();
        if (_audio == null)
            _audio = gameObject.AddComponent<AudioSource>();
        if (audio == null)
            audio = _audio;
    }

    public static bool GetMicLength()
    {
        return Microphone.devices.Length > 0;
    }

    public void StartRecord()
    {
        if (!GetMicLength())
        {
            Debug.Log("No record device!");
            return;
        }
        // A null device name picks the default microphone; without looping, recording stops by
        // itself after RECORD_TIME seconds.
        _audio.clip = Microphone.Start(null, false, RECORD_TIME, FREQUENCY);
    }

    public void StopRecord()
    {
        if (!Microphone.IsRecording(null))
            return;
        // The samples captured so far, read before End stops the device.
        int length = Microphone.GetPosition(null);
        Microphone.End(null);
        float[] samples = new float[length];
        _audio.clip.GetData(samples, 0);

        using (BinaryWriter writer = new BinaryWriter(File.Create(GetSaveFilePath())))
        {
            // Two bytes a sample: 5 s at 8000 Hz gives 40000 samples and 80000 bytes.
            int dataSize = length * 2;
            writer.Write("RIFF".ToCharArray());
            // The RIFF size leaves out this tag and this field: 36 + 80000 for 5 s.
            writer.Write(HEADER_SIZE - 8 + dataSize);
            writer.Write("WAVEfmt ".ToCharArray());
            // The fmt chunk: size 16, PCM, one channel, the rate, rate × 2 bytes a second, block
            // align 2 and 16 bits.
            writer.Write(16);
            writer.Write((short)1);
            writer.Write((short)1);
            writer.Write(FREQUENCY);
            writer.Write(FREQUENCY * 2);
            writer.Write((short)2);
            writer.Write((short)16);
            writer.Write("data".ToCharArray());
            writer.Write(dataSize);
            foreach (float sample in samples)
                writer.Write((short)(System.Math.Clamp(sample, -1f, 1f) * 32767));
        }
    }

    public string GetSaveFilePath()
    {
        return Path.Combine(Application.persistentDataPath, "record.wav");
    }

    // 录音文件的秒数: its data size over the bytes a second in its header.
    public float GetAudioFromFileLenth()
    {
        if (!File.Exists(GetSaveFilePath()))
            return 0;
        byte[] wav = File.ReadAllBytes(GetSaveFilePath());
        // Offsets 40 and 28 of StopRecord's header: 80000 / 16000 = 5 s.
        return (float)System.BitConverter.ToInt32(wav, 40) / System.BitConverter.ToInt32(wav, 28);
    }

    public void PlayRecord()
    {
        // A missing file makes this throw, where GetAudioFromFileLenth returns 0.
        byte[] wav = File.ReadAllBytes(GetSaveFilePath());
        // The samples follow the header at two bytes each; an odd trailing byte is dropped.
        float[] samples = new float[(wav.Length - HEADER_SIZE) / 2];
        for (int i = 0; i < samples.Length; i++)
            samples[i] = System.BitConverter.ToInt16(wav, HEADER_SIZE + i * 2) / 32768f;
        AudioClip clip = AudioClip.Create("record", samples.Length, 1, System.BitConverter.ToInt32(wav, 24), false);
        clip.SetData(samples, 0);
        audio.clip = clip;
        audio.Play();
    }
}
