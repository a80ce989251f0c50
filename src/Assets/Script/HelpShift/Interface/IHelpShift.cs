namespace Assets.Script.HelpShift.Interface {
    /// <summary>
    /// Wraps the help-desk SDK calls used by the menu.
    /// </summary>
    interface IHelpShift {

        /// <summary>
        /// Полный список секций FAQ
        /// </summary>
        void showFAQs();

        /// <summary>
        /// Запрос определенной секции FAQ
        /// </summary>
        /// <param name="id"></param>
        void showFAQSection(string id);

        /// <summary>
        /// Запрос определенного вопроса из FAQ
        /// </summary>
        /// <param name="id"></param>
        void showSingleFAQ(string id);

        /// <summary>
        /// Показать страницу помощи
        /// </summary>
        void showConversation();

        /// <summary>
        /// Регистрация в Помощи сообщением
        /// </summary>
        void sendRegistrationInFB();

        /// <summary>
        /// Количество оповещений для пользовательской поддержки
        /// </summary>
        /// <returns></returns>
        int getNotificationCount(bool value);

        /// <summary>
        /// Sends user metadata to the help desk.
        /// </summary>
        void SetMetadata();
    }
}
