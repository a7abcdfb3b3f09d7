namespace CheckPaymentsUtils
{
    /// <summary>
    /// Values 8 to 21 match the server replies "ERR:1" to "ERR:14" in order; for example, "ERR:6"
    /// maps to INVALID_APP_KEY = 13. Values 1 to 7 are decided on the client.
    /// </summary>
    public enum PayStatus
    {
        ps_PAY_IS_DONE = 1,       //Платеж проверен
        ps_PAY_IS_CRACK = 2,      //Платеж взломан
        ps_PAY_IS_SUSPICIOUS = 3, //Подозрительный платеж
        ps_ERR_NO_INTERNET = 4,   //Ошибка: нет интернета.
        ps_ERR_NO_INIT = 5,       //Ошибка: не инициализированно
        ps_ERR_NO_ACTIVE = 6,
        ps_ERR_NO_VALID_PARAMS = 7,   //Ошибка: отсутствуют входные параметры методов или отсутствуют приложения
        ERR_NULL_APP_KEY = 8,         //Не задан обязательный параметр uid
        ERR_NULL_BUNDLE_ID = 9,       //Не задан обязательный параметр bid
        ERR_NULL_PRODUCT_ID = 10,     //Не задан обязательный параметр pid
        ERR_NULL_QUANTITY = 11,       //Не задан обязательный параметр q
        ERR_NULL_TOKEN = 12,          //Не задан обязательный параметр token
        INVALID_APP_KEY = 13,         //Такого ключа приложения не существует
        INVALID_TOKEN = 14,           //Платежный токен невалиден
        INVALID_BUNDLE_ID = 15,       //Идентификатор приложения невалиден
        INVALID_PRODUCT_ID = 16,      //Идентификатор продукта невалиден
        INVALID_QUANTITY = 17,        //Количество продукта невалиден
        INVALID_TRANSACTION = 18,     //Не найдено транзакции о присланному id
        BAD_PAYMENT_EXIST = 19,       //Существует неправильная транзакция с id
        COMPARE_ERR = 20,             //Ошибка при сравнении данных иза магазина с присланными данными
        SOCKET_ERR = 21               //Ошибка при соединении с сервером
    }
}
