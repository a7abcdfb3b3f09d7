/*
 * A Unity component, created by Init, that reloads pending payments from PlayerPrefs on start and
 * saves them under the same key when destroyed.
 */
using UnityEngine;
using CheckPaymentsUtils;

public class PaymentWorker: MonoBehaviour{
    void Start(){
        //Загрузка сохраненных платежей
        if(PlayerPrefs.HasKey("PayCheckData") && PlayerPrefs.GetString("PayCheckData") != ""){
            PaymentsCheckManager.LoadNoCheckedPayments(PlayerPrefs.GetString("PayCheckData"));
        }
    }
    void OnDestroy(){
        //Сохранение платежей
        PlayerPrefs.SetString("PayCheckData", PaymentsCheckManager.SaveNotCheckedPayments());
    }
}
