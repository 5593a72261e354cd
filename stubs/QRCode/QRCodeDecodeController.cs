// Stand-in for the QR scanner plugin's QRCodeDecodeController: while working, it decodes the camera frames the
// host shows it (ShowCameraFrame, RGBA32) with ZXing.Net, one per frame in Update, and raises e_QRScanFinished
// once with the text (until Reset).
using System;
using UnityEngine;
using ZXing;

public class QRCodeDecodeController : MonoBehaviour
{
    public event Action<string> e_QRScanFinished;
    bool working, decoded;
    byte[] frame;
    int width, height;

    public void Reset()
    {
        decoded = false;
    }

    public void StartWork()
    {
        working = true;
    }

    public void StopWork()
    {
        working = false;
        frame = null;
    }

    public void ShowCameraFrame(byte[] rgba32, int width, int height)
    {
        if (!working) return;
        frame = rgba32;
        this.width = width;
        this.height = height;
    }

    void Update()
    {
        if (frame == null || decoded) return;
        var result = new BarcodeReaderGeneric().Decode(new RGBLuminanceSource(frame, width, height, RGBLuminanceSource.BitmapFormat.RGBA32));
        frame = null;
        if (result == null) return;
        decoded = true;
        if (e_QRScanFinished != null) e_QRScanFinished(result.Text);
    }
}
