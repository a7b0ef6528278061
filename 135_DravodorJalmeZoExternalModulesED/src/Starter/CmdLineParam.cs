namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV.Starter
{
    /// <summary>
    /// Идентификатор параметров командной строки.
    /// </summary>
    public enum CmdLineParam
    {
        /// <summary>
        /// Параметр не определен, нет параметра.
        /// </summary>
        Unspecified = 0x0,

        /// <summary>
        /// Строка подключения.
        /// </summary>
        cs = 0x1,

        /// <summary>
        /// Идентификатор документа.
        /// </summary>
        documentID = 0x2,

        /// <summary>
        /// Действие.
        /// </summary>
        action = 0x3,

        /// <summary>
        /// Путь.
        /// </summary>
        path = 0x4,

        /// <summary>
        /// Идентификатор родительской папки.
        /// </summary>
        parentID = 0x5,

        /// <summary>
        /// Срок исполнения резолюции.
        /// </summary>
        tag = 0x6,

        /// <summary>
        /// Идентификатор региональной принадлежности.
        /// </summary>
        cultureID = 0x7,

        /// <summary>
        /// Адрес отправителя.
        /// </summary>
        senderAddress = 0x8,

        /// <summary>
        /// Адрес получателя.
        /// </summary>
        xml_acknow_address = 0x9,

        /// <summary>
        /// Идентификатор документа в XML файле.
        /// </summary>
        xml_document_id = 0xA,

        /// <summary>
        /// Идентификатор сообщения в XML файле.
        /// </summary>
        xml_msg_id = 0xB,

        /// <summary>
        /// Идентификатор подтверждения в XML файле.
        /// </summary>
        xml_msg_acknow = 0xC,

        /// <summary>
        /// Имя БД.
        /// </summary>
        drurl = 0xD,

        /// <summary>
        /// Идентификатор БД.
        /// </summary>
        drid = 0xE,

        /// <summary>
        /// Пароль к серверу.
        /// </summary>
        drpass = 0xF,

        /// <summary>
        /// Идентификатор организации отправителя.
        /// </summary>
        from_org_id = 0x10,

        /// <summary>
        /// Название организации отправителя документов.
        /// </summary>
        from_org_name = 0x11,

        /// <summary>
        /// Рабочая папка.
        /// </summary>
        workdir = 0x12,

        /// <summary>
        /// Пользователь.
        /// </summary>
        signuser = 0x13,

        /// <summary>
        /// Получатель данных.
        /// </summary>
        to_org_name = 0x14,

        /// <summary>
        /// Идентификатор получателя.
        /// </summary>
        to_org_id = 0x15,

        /// <summary>
        /// Идентификатор подтверждения.
        /// </summary>
        acknowmode = 0x16,

        /// <summary>
        /// Сообщение об отказе.
        /// </summary>
        rejectmessage = 0x17,

        /// <summary>
        /// Нет данных.
        /// </summary>
        dsnotreq = 0x18,

        /// <summary>
        /// Список получателей.
        /// </summary>
        recipients = 0x19,

        /// <summary>
        /// Автоматическое создание корреспондентов.
        /// </summary>
        autoCreateKorrespondent = 0x1A,

        /// <summary>
        /// These members continue the same numbering scheme as the documented members above and
        /// have no summaries of their own.
        /// </summary>
        to_department_id = 0x1B,

        /// <summary>
        /// Each member has its own sequential code. The values are not bit flags: 0x3 equals 0x1 |
        /// 0x2, so combining two members would give the code of a third.
        /// </summary>
        standart = 0x1C,

        from_department = 0x1D,

        queue_record = 0x1E,

        npaurl = 0x1F,

        /// <summary>
        /// This is the highest code. A new parameter needs a code that no member already uses, so
        /// it must not repeat any existing value.
        /// </summary>
        npacreate = 0x20
    }
}
