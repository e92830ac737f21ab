--PostgreSQL: the rows the client relies on, and the version of the database.
INSERT INTO dbo."StatusMessage" ("IdStatusMes", "NameStatusMes") OVERRIDING SYSTEM VALUE VALUES
  (1, 'Не відправлено'), (2, 'Відправляється'), (3, 'Відправлено'), (4, 'Отримується'), (5, 'Отримано'), (6, 'Помилка'), (7, 'Скасовано');
INSERT INTO dbo."TypeMessage" ("IdTypeMes", "NameTypeMes") OVERRIDING SYSTEM VALUE VALUES (5, 'Квитанція'), (7, 'Лист');
INSERT INTO dbo."DirTree" ("IdDirTree", "NameDir", "IdGlobalRef", "IdParentRef", "LevelSheet", "IdAcc") OVERRIDING SYSTEM VALUE VALUES
  (1, 'Вхідні', NULL, NULL, 0, NULL), (2, 'Чернетки', NULL, NULL, 0, NULL), (3, 'Відправлені', NULL, NULL, 0, NULL),
  (4, 'Вихідні', NULL, NULL, 0, NULL), (5, 'Видалені', NULL, NULL, 0, NULL);
SELECT setval(pg_get_serial_sequence('dbo."' || t || '"', c), 100) FROM (VALUES ('StatusMessage', 'IdStatusMes'), ('TypeMessage', 'IdTypeMes'), ('DirTree', 'IdDirTree')) v(t, c);
INSERT INTO dbo."Configuration" ("key", "value") VALUES
  ('ServerAddress', 'http://127.0.0.1:8080/'), ('AddressTimestamp', 'http://127.0.0.1:8081/tsp/'), ('AddressCertifStatus', 'http://127.0.0.1:8081/ocsp/'),
  ('TemplateReplyTopic', 'Re:'), ('TemplateForwardTopic', 'Fw:'), ('TemplateRedirectTopic', 'Redirect:'),
  ('ReadOrderTopic', 'Прочитано:'), ('ReadOrderPostLetters', 'Повідомлення прочитано'),
  ('DelivOrderTopic', 'Доставлено:'), ('DelivOrderPostLetters', 'Повідомлення доставлено'),
  ('PathClientRepository', ''), ('DefaultPathSave', ''), ('IsVisibleLogProgram', '0'), ('IsViewGUID', '0'), ('IsReadOrder', '0'),
  ('IsDelivOrder', '0'), ('IsInputNumED', '0'), ('IsNotifyIcon', '0'), ('IsAccListSignet', 'false'), ('IsAccChosen', 'False'),
  ('IsDocumView', 'false'), ('BypassOnLocal', 'True'), ('UseDefaultWebProxy', 'False'), ('TypeAuthorProxy', 'None'), ('ProxyMailIP', ''),
  ('ProxyMailPort', ''), ('ProxyMailLogin', ''), ('ProxyMailPass', ''), ('ProxyMailNameDomen', ''), ('TimerUpdateViewingED', '00:01:00'),
  ('TimerUpdateAcc', '01:00:00'), ('TimerMessageStatus', '00:05:00'), ('TimerGetMessage', '00:05:00'), ('Coop_Enabled', 'False'),
  ('Coop_IN', ''), ('Coop_OUT', ''), ('Coop_TimeOut', '00:01:00');
INSERT INTO dbo."SettingDB" ("DBVersion") VALUES ('1.0.0.0');
