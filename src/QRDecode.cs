/*
 * Runs the QR scanner: OpenQRCamera shows a prompt, activates and resets the controller and starts
 * scanning; the scan-finished event passes the decoded text to HomeManager for checking, then
 * stops the camera and shows the loading panel.
 */
using UnityEngine;
using System.Collections;
using ZXing.QrCode;
using ZXing;

public class QRDecode : MonoBehaviour {

    public QRCodeDecodeController e_qrController;

    // Use this for initialization
    void Start () {
		// Without an assigned controller the scan-finished event is never handled.
		if(e_qrController != null)
        {
            //委托函数绑定
            e_qrController.e_QRScanFinished += qrScanFinished;
        }        
	}

    void qrScanFinished(string dataText)
    {
        HomeManager.instance.VerifyQRCode(dataText);
        CloseQRCamera();
        LoadingPanel.Show();
    }

    public void OpenQRCamera()
    {
        Messages.ShowMessage("请扫描授权二维码！");
        e_qrController.gameObject.SetActive(true);
        if (e_qrController != null)
        {
            e_qrController.Reset();
        }
        e_qrController.StartWork();
    }

    public void CloseQRCamera()
    {
        e_qrController.StopWork();
        e_qrController.gameObject.SetActive(false);        
    }

    IEnumerator IECloseQRCamera()
    {
        e_qrController.StopWork();
        yield return new WaitForEndOfFrame();
        e_qrController.gameObject.SetActive(false);
    }

}
