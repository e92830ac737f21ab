--PostgreSQL: the stored procedures the client calls, as functions called by parameter name (SqlClient stand-in).
-- A NULL filter argument means no filter; output parameters are OUT arguments of the returned row.
CREATE FUNCTION dbo."Agent_Select"("VarIdAg" bigint) RETURNS SETOF dbo."Agent" LANGUAGE sql AS $$
  SELECT * FROM dbo."Agent" WHERE ("VarIdAg" IS NULL OR "IdAg" = "VarIdAg")$$;
CREATE FUNCTION dbo."Agent_Insert"("VarFullName" text, "VarShortName" text, "VarEDRPOU" text, "VarGuidAg" text, "VarVerAg" bigint, OUT "VarReturnId" bigint) LANGUAGE sql AS $$
  INSERT INTO dbo."Agent" ("FullName", "ShortName", "EDRPOU", "GuidAg", "VerAg") VALUES ("VarFullName", "VarShortName", "VarEDRPOU", "VarGuidAg", "VarVerAg") RETURNING "IdAg"$$;
CREATE FUNCTION dbo."Agent_Update"("VarIdAg" bigint, "VarFullName" text, "VarShortName" text, "VarEDRPOU" text, "VarVerAg" bigint) RETURNS void LANGUAGE sql AS $$
  UPDATE dbo."Agent" SET "FullName" = "VarFullName", "ShortName" = "VarShortName", "EDRPOU" = "VarEDRPOU", "VerAg" = "VarVerAg" WHERE "IdAg" = "VarIdAg"$$;
CREATE FUNCTION dbo."Agent_Delete"("VarIdAg" bigint) RETURNS void LANGUAGE sql AS $$
  DELETE FROM dbo."Agent" WHERE "IdAg" = "VarIdAg"$$;
CREATE FUNCTION dbo."Agent_Import"("VarFullName" text, "VarShortName" text, "VarEDRPOU" text, "VarGuidAg" text, "VarVerAg" bigint, OUT "VarReturnId" bigint) LANGUAGE plpgsql AS $$
  BEGIN UPDATE dbo."Agent" SET "FullName" = "VarFullName", "ShortName" = "VarShortName", "EDRPOU" = "VarEDRPOU", "VerAg" = "VarVerAg" WHERE "GuidAg" = "VarGuidAg" RETURNING "IdAg" INTO "VarReturnId";
  IF NOT FOUND THEN INSERT INTO dbo."Agent" ("FullName", "ShortName", "EDRPOU", "VerAg", "GuidAg") VALUES ("VarFullName", "VarShortName", "VarEDRPOU", "VarVerAg", "VarGuidAg") RETURNING "IdAg" INTO "VarReturnId"; END IF; END$$;
CREATE FUNCTION dbo."AgentVer_Select"("VarVerAg" bigint) RETURNS SETOF dbo."Agent" LANGUAGE sql AS $$
  SELECT * FROM dbo."Agent" WHERE "VarVerAg" IS NULL OR "VerAg" > "VarVerAg"$$;
CREATE FUNCTION dbo."Persons_Select"("VarIdPer" bigint) RETURNS SETOF dbo."Persons" LANGUAGE sql AS $$
  SELECT * FROM dbo."Persons" WHERE ("VarIdPer" IS NULL OR "IdPer" = "VarIdPer")$$;
CREATE FUNCTION dbo."Persons_Insert"("VarFamilyName" text, "VarName" text, "VarPatronymic" text, "VarGuidPer" text, "VarVerPer" bigint, OUT "VarReturnId" bigint) LANGUAGE sql AS $$
  INSERT INTO dbo."Persons" ("FamilyName", "Name", "Patronymic", "GuidPer", "VerPer") VALUES ("VarFamilyName", "VarName", "VarPatronymic", "VarGuidPer", "VarVerPer") RETURNING "IdPer"$$;
CREATE FUNCTION dbo."Persons_Update"("VarIdPer" bigint, "VarFamilyName" text, "VarName" text, "VarPatronymic" text, "VarVerPer" bigint) RETURNS void LANGUAGE sql AS $$
  UPDATE dbo."Persons" SET "FamilyName" = "VarFamilyName", "Name" = "VarName", "Patronymic" = "VarPatronymic", "VerPer" = "VarVerPer" WHERE "IdPer" = "VarIdPer"$$;
CREATE FUNCTION dbo."Persons_Delete"("VarIdPer" bigint) RETURNS void LANGUAGE sql AS $$
  DELETE FROM dbo."Persons" WHERE "IdPer" = "VarIdPer"$$;
CREATE FUNCTION dbo."Persons_Import"("VarFamilyName" text, "VarName" text, "VarPatronymic" text, "VarGuidPer" text, "VarVerPer" bigint, OUT "VarReturnId" bigint) LANGUAGE plpgsql AS $$
  BEGIN UPDATE dbo."Persons" SET "FamilyName" = "VarFamilyName", "Name" = "VarName", "Patronymic" = "VarPatronymic", "VerPer" = "VarVerPer" WHERE "GuidPer" = "VarGuidPer" RETURNING "IdPer" INTO "VarReturnId";
  IF NOT FOUND THEN INSERT INTO dbo."Persons" ("FamilyName", "Name", "Patronymic", "VerPer", "GuidPer") VALUES ("VarFamilyName", "VarName", "VarPatronymic", "VarVerPer", "VarGuidPer") RETURNING "IdPer" INTO "VarReturnId"; END IF; END$$;
CREATE FUNCTION dbo."PersonsVer_Select"("VarVerPer" bigint) RETURNS SETOF dbo."Persons" LANGUAGE sql AS $$
  SELECT * FROM dbo."Persons" WHERE "VarVerPer" IS NULL OR "VerPer" > "VarVerPer"$$;
CREATE FUNCTION dbo."Space_Select"("VarIdSp" bigint) RETURNS SETOF dbo."Space" LANGUAGE sql AS $$
  SELECT * FROM dbo."Space" WHERE ("VarIdSp" IS NULL OR "IdSp" = "VarIdSp")$$;
CREATE FUNCTION dbo."Space_Insert"("VarSpName" text, "VarIP" text, "VarPort" text, "VarGuidSp" text, "VarVerSp" bigint, "VarAliasSpace" text, OUT "VarReturnId" bigint) LANGUAGE sql AS $$
  INSERT INTO dbo."Space" ("SpName", "IP", "Port", "GuidSp", "VerSp", "AliasSpace") VALUES ("VarSpName", "VarIP", "VarPort", "VarGuidSp", "VarVerSp", "VarAliasSpace") RETURNING "IdSp"$$;
CREATE FUNCTION dbo."Space_Update"("VarIdSp" bigint, "VarSpName" text, "VarIP" text, "VarPort" text, "VarVerSp" bigint, "VarAliasSpace" text) RETURNS void LANGUAGE sql AS $$
  UPDATE dbo."Space" SET "SpName" = "VarSpName", "IP" = "VarIP", "Port" = "VarPort", "VerSp" = "VarVerSp", "AliasSpace" = "VarAliasSpace" WHERE "IdSp" = "VarIdSp"$$;
CREATE FUNCTION dbo."Space_Delete"("VarIdSp" bigint) RETURNS void LANGUAGE sql AS $$
  DELETE FROM dbo."Space" WHERE "IdSp" = "VarIdSp"$$;
CREATE FUNCTION dbo."Space_Import"("VarSpName" text, "VarIP" text, "VarPort" text, "VarGuidSp" text, "VarAliasSpace" text, "VarVerSp" bigint, OUT "VarReturnId" bigint) LANGUAGE plpgsql AS $$
  BEGIN UPDATE dbo."Space" SET "SpName" = "VarSpName", "IP" = "VarIP", "Port" = "VarPort", "AliasSpace" = "VarAliasSpace", "VerSp" = "VarVerSp" WHERE "GuidSp" = "VarGuidSp" RETURNING "IdSp" INTO "VarReturnId";
  IF NOT FOUND THEN INSERT INTO dbo."Space" ("SpName", "IP", "Port", "AliasSpace", "VerSp", "GuidSp") VALUES ("VarSpName", "VarIP", "VarPort", "VarAliasSpace", "VarVerSp", "VarGuidSp") RETURNING "IdSp" INTO "VarReturnId"; END IF; END$$;
CREATE FUNCTION dbo."SpaceVer_Select"("VarVerSp" bigint) RETURNS SETOF dbo."Space" LANGUAGE sql AS $$
  SELECT * FROM dbo."Space" WHERE "VarVerSp" IS NULL OR "VerSp" > "VarVerSp"$$;
CREATE FUNCTION dbo."AccGroup_Select"("VarIdAccGr" bigint) RETURNS SETOF dbo."AccGroup" LANGUAGE sql AS $$
  SELECT * FROM dbo."AccGroup" WHERE ("VarIdAccGr" IS NULL OR "IdAccGr" = "VarIdAccGr")$$;
CREATE FUNCTION dbo."AccGroup_Insert"("VarNameAccGr" text, "VarGuidAccGr" text, "VarVerAccGr" bigint, OUT "VarReturnId" bigint) LANGUAGE sql AS $$
  INSERT INTO dbo."AccGroup" ("NameAccGr", "GuidAccGr", "VerAccGr") VALUES ("VarNameAccGr", "VarGuidAccGr", "VarVerAccGr") RETURNING "IdAccGr"$$;
CREATE FUNCTION dbo."AccGroup_Update"("VarIdAccGr" bigint, "VarNameAccGr" text, "VarVerAccGr" bigint) RETURNS void LANGUAGE sql AS $$
  UPDATE dbo."AccGroup" SET "NameAccGr" = "VarNameAccGr", "VerAccGr" = "VarVerAccGr" WHERE "IdAccGr" = "VarIdAccGr"$$;
CREATE FUNCTION dbo."AccGroup_Delete"("VarIdAccGr" bigint) RETURNS void LANGUAGE sql AS $$
  DELETE FROM dbo."AccGroup" WHERE "IdAccGr" = "VarIdAccGr"$$;
CREATE FUNCTION dbo."AccGroup_Import"("VarNameAccGr" text, "VarGuidAccGr" text, "VarVerAccGr" bigint, OUT "VarReturnId" bigint) LANGUAGE plpgsql AS $$
  BEGIN UPDATE dbo."AccGroup" SET "NameAccGr" = "VarNameAccGr", "VerAccGr" = "VarVerAccGr" WHERE "GuidAccGr" = "VarGuidAccGr" RETURNING "IdAccGr" INTO "VarReturnId";
  IF NOT FOUND THEN INSERT INTO dbo."AccGroup" ("NameAccGr", "VerAccGr", "GuidAccGr") VALUES ("VarNameAccGr", "VarVerAccGr", "VarGuidAccGr") RETURNING "IdAccGr" INTO "VarReturnId"; END IF; END$$;
CREATE FUNCTION dbo."AccGroupVer_Select"("VarVerAccGr" bigint) RETURNS SETOF dbo."AccGroup" LANGUAGE sql AS $$
  SELECT * FROM dbo."AccGroup" WHERE "VarVerAccGr" IS NULL OR "VerAccGr" > "VarVerAccGr"$$;
CREATE FUNCTION dbo."CA_Select"("VarIdCA" bigint) RETURNS SETOF dbo."CA" LANGUAGE sql AS $$
  SELECT * FROM dbo."CA" WHERE ("VarIdCA" IS NULL OR "IdCA" = "VarIdCA")$$;
CREATE FUNCTION dbo."CA_Insert"("VarNameCA" text, OUT "VarReturnId" bigint) LANGUAGE sql AS $$
  INSERT INTO dbo."CA" ("NameCA") VALUES ("VarNameCA") RETURNING "IdCA"$$;
CREATE FUNCTION dbo."CA_Update"("VarIdCA" bigint, "VarNameCA" text) RETURNS void LANGUAGE sql AS $$
  UPDATE dbo."CA" SET "NameCA" = "VarNameCA" WHERE "IdCA" = "VarIdCA"$$;
CREATE FUNCTION dbo."CA_Delete"("VarIdCA" bigint) RETURNS void LANGUAGE sql AS $$
  DELETE FROM dbo."CA" WHERE "IdCA" = "VarIdCA"$$;
CREATE FUNCTION dbo."TypeMessage_Select"("VarIdTypeMes" bigint) RETURNS SETOF dbo."TypeMessage" LANGUAGE sql AS $$
  SELECT * FROM dbo."TypeMessage" WHERE ("VarIdTypeMes" IS NULL OR "IdTypeMes" = "VarIdTypeMes")$$;
CREATE FUNCTION dbo."TypeMessage_Insert"("VarNameTypeMes" text, OUT "VarReturnId" bigint) LANGUAGE sql AS $$
  INSERT INTO dbo."TypeMessage" ("NameTypeMes") VALUES ("VarNameTypeMes") RETURNING "IdTypeMes"$$;
CREATE FUNCTION dbo."TypeMessage_Update"("VarIdTypeMes" bigint, "VarNameTypeMes" text) RETURNS void LANGUAGE sql AS $$
  UPDATE dbo."TypeMessage" SET "NameTypeMes" = "VarNameTypeMes" WHERE "IdTypeMes" = "VarIdTypeMes"$$;
CREATE FUNCTION dbo."TypeMessage_Delete"("VarIdTypeMes" bigint) RETURNS void LANGUAGE sql AS $$
  DELETE FROM dbo."TypeMessage" WHERE "IdTypeMes" = "VarIdTypeMes"$$;
CREATE FUNCTION dbo."StatusMessage_Select"("VarIdStatusMes" bigint) RETURNS SETOF dbo."StatusMessage" LANGUAGE sql AS $$
  SELECT * FROM dbo."StatusMessage" WHERE ("VarIdStatusMes" IS NULL OR "IdStatusMes" = "VarIdStatusMes")$$;
CREATE FUNCTION dbo."StatusMessage_Insert"("VarNameStatusMes" text, OUT "VarReturnId" bigint) LANGUAGE sql AS $$
  INSERT INTO dbo."StatusMessage" ("NameStatusMes") VALUES ("VarNameStatusMes") RETURNING "IdStatusMes"$$;
CREATE FUNCTION dbo."StatusMessage_Update"("VarIdStatusMes" bigint, "VarNameStatusMes" text) RETURNS void LANGUAGE sql AS $$
  UPDATE dbo."StatusMessage" SET "NameStatusMes" = "VarNameStatusMes" WHERE "IdStatusMes" = "VarIdStatusMes"$$;
CREATE FUNCTION dbo."StatusMessage_Delete"("VarIdStatusMes" bigint) RETURNS void LANGUAGE sql AS $$
  DELETE FROM dbo."StatusMessage" WHERE "IdStatusMes" = "VarIdStatusMes"$$;
CREATE FUNCTION dbo."TypeMessageNameTypeMes_Select"("VarNameTypeMes" text) RETURNS SETOF dbo."TypeMessage" LANGUAGE sql AS $$
  SELECT * FROM dbo."TypeMessage" WHERE "NameTypeMes" = "VarNameTypeMes"$$;
CREATE FUNCTION dbo."Pattern_Select"("VarIdPtr" bigint, "VarIdAcc" bigint) RETURNS SETOF dbo."Pattern" LANGUAGE sql AS $$
  SELECT * FROM dbo."Pattern" WHERE ("VarIdPtr" IS NULL OR "IdPtr" = "VarIdPtr") AND ("VarIdAcc" IS NULL OR "IdAcc" = "VarIdAcc")$$;
CREATE FUNCTION dbo."Pattern_Insert"("VarNamePtr" text, "VarNotePtr" text, "VarDataPtr" bytea, "VarStringDataPtr" text, "VarIdAcc" bigint, OUT "VarReturnId" bigint) LANGUAGE sql AS $$
  INSERT INTO dbo."Pattern" ("NamePtr", "NotePtr", "DataPtr", "StringDataPtr", "IdAcc") VALUES ("VarNamePtr", "VarNotePtr", "VarDataPtr", "VarStringDataPtr", "VarIdAcc") RETURNING "IdPtr"$$;
CREATE FUNCTION dbo."Pattern_Update"("VarIdPtr" bigint, "VarNamePtr" text, "VarNotePtr" text, "VarDataPtr" bytea, "VarStringDataPtr" text, "VarIdAcc" bigint) RETURNS void LANGUAGE sql AS $$
  UPDATE dbo."Pattern" SET "NamePtr" = "VarNamePtr", "NotePtr" = "VarNotePtr", "DataPtr" = "VarDataPtr", "StringDataPtr" = "VarStringDataPtr", "IdAcc" = "VarIdAcc" WHERE "IdPtr" = "VarIdPtr"$$;
CREATE FUNCTION dbo."Pattern_Delete"("VarIdPtr" bigint) RETURNS void LANGUAGE sql AS $$
  DELETE FROM dbo."Pattern" WHERE "IdPtr" = "VarIdPtr"$$;
CREATE FUNCTION dbo."AccListSignet_Insert"("VarIdAcc" bigint, "VarX509CertSignet" bytea, "VarPinToken" bytea, "VarNote" text, OUT "VarReturnId" bigint) LANGUAGE sql AS $$
  INSERT INTO dbo."AccListSignet" ("IdAcc", "X509CertSignet", "PinToken", "Note") VALUES ("VarIdAcc", "VarX509CertSignet", "VarPinToken", "VarNote") RETURNING "IdAccLS"$$;
CREATE FUNCTION dbo."AccLicen_Insert"("VarDateLicBeg" timestamp, "VarDateLicEnd" timestamp, "VarIdAcc" bigint, "VarGuidLic" text, "VarVerLic" bigint, "VarLicen" bytea, "VarNoteLic" text, OUT "VarReturnId" bigint) LANGUAGE sql AS $$
  INSERT INTO dbo."AccLicen" ("DateLicBeg", "DateLicEnd", "IdAcc", "GuidLic", "VerLic", "Licen", "NoteLic") VALUES ("VarDateLicBeg", "VarDateLicEnd", "VarIdAcc", "VarGuidLic", "VarVerLic", "VarLicen", "VarNoteLic") RETURNING "IdAccLicen"$$;
CREATE FUNCTION dbo."AccLicen_Update"("VarIdAccLicen" bigint, "VarDateLicBeg" timestamp, "VarDateLicEnd" timestamp, "VarIdAcc" bigint, "VarGuidLic" text, "VarVerLic" bigint, "VarLicen" bytea, "VarNoteLic" text) RETURNS void LANGUAGE sql AS $$
  UPDATE dbo."AccLicen" SET "DateLicBeg" = "VarDateLicBeg", "DateLicEnd" = "VarDateLicEnd", "IdAcc" = "VarIdAcc", "GuidLic" = "VarGuidLic", "VerLic" = "VarVerLic", "Licen" = "VarLicen", "NoteLic" = "VarNoteLic" WHERE "IdAccLicen" = "VarIdAccLicen"$$;
CREATE FUNCTION dbo."AccGrList_Insert"("VarIdAccGr" bigint, "VarIdAcc" bigint, "VarGuidAccGrList" text, "VarVerAccGrList" bigint, OUT "VarReturnId" bigint) LANGUAGE sql AS $$
  INSERT INTO dbo."AccGrList" ("IdAccGr", "IdAcc", "GuidAccGrList", "VerAccGrList") VALUES ("VarIdAccGr", "VarIdAcc", "VarGuidAccGrList", "VarVerAccGrList") RETURNING "IdAccGrList"$$;
CREATE FUNCTION dbo."DirTree_Select"("VarIdGlobalRef" bigint, "VarIdAcc" bigint) RETURNS SETOF dbo."DirTree" LANGUAGE sql AS $$
  SELECT * FROM dbo."DirTree" WHERE ("VarIdGlobalRef" IS NULL OR "IdGlobalRef" = "VarIdGlobalRef") AND ("IdAcc" IS NULL OR ("VarIdAcc" IS NULL OR "IdAcc" = "VarIdAcc"))$$;
CREATE FUNCTION dbo."DirTree_Delete"("VarIdDirTree" bigint) RETURNS void LANGUAGE sql AS $$
  DELETE FROM dbo."DirTree" WHERE "IdDirTree" = "VarIdDirTree"$$;
CREATE FUNCTION dbo."DocumTemplate_Select"("VarIdDocTree" bigint, "VarIdAcc" bigint, "VarIdDocTemp" bigint) RETURNS SETOF dbo."DocumTemplate" LANGUAGE sql AS $$
  SELECT * FROM dbo."DocumTemplate" WHERE ("VarIdDocTree" IS NULL OR "IdDocTree" = "VarIdDocTree") AND ("VarIdAcc" IS NULL OR "IdAcc" = "VarIdAcc") AND ("VarIdDocTemp" IS NULL OR "IdDocTemp" = "VarIdDocTemp")$$;
CREATE FUNCTION dbo."DocumTemplate_Insert"("VarIdDocTree" bigint, "VarDocDate" timestamp, "VarDocNum" text, "VarDocNote" text, "VarDocGuid" text, "VarTempFileWord" bytea, "VarNameTempFileWord" text, "VarDocFileWord" bytea, "VarNameDocFileWord" text, "VarTempFileExcel" bytea, "VarNameTempFileExcel" text, "VarDocFileExcel" bytea, "VarNameDocFileExcel" text, "VarDocRangeExcel" text, "VarIdAcc" bigint, "VarDetailStr" text, "VarDetailBin" bytea, OUT "VarReturnId" bigint) LANGUAGE sql AS $$
  INSERT INTO dbo."DocumTemplate" ("IdDocTree", "DocDate", "DocNum", "DocNote", "DocGuid", "TempFileWord", "NameTempFileWord", "DocFileWord", "NameDocFileWord", "TempFileExcel", "NameTempFileExcel", "DocFileExcel", "NameDocFileExcel", "DocRangeExcel", "IdAcc", "DetailStr", "DetailBin") VALUES ("VarIdDocTree", "VarDocDate", "VarDocNum", "VarDocNote", "VarDocGuid", "VarTempFileWord", "VarNameTempFileWord", "VarDocFileWord", "VarNameDocFileWord", "VarTempFileExcel", "VarNameTempFileExcel", "VarDocFileExcel", "VarNameDocFileExcel", "VarDocRangeExcel", "VarIdAcc", "VarDetailStr", "VarDetailBin") RETURNING "IdDocTemp"$$;
CREATE FUNCTION dbo."Account_Select"("VarIdAcc" bigint) RETURNS SETOF dbo."AccountInfo" LANGUAGE sql AS $$
  SELECT * FROM dbo."AccountInfo" WHERE ("VarIdAcc" IS NULL OR "IdAcc" = "VarIdAcc")$$;
CREATE VIEW dbo."GroupAccount" AS SELECT *, false AS "IsCheckAcc", NULL::text AS "ImageConnectStatus", NULL::text AS "ImageConnectStatusString" FROM dbo."AccountInfo";
CREATE FUNCTION dbo."GroupAccount_Select"("VarIdAcc" bigint, "VarIsAccChosen" boolean) RETURNS SETOF dbo."GroupAccount" LANGUAGE sql AS $$
  SELECT * FROM dbo."GroupAccount" WHERE "VarIsAccChosen" IS NULL OR "IsAccChosen" = "VarIsAccChosen"$$;
CREATE FUNCTION dbo."Account_Insert"("VarIdSp" bigint, "VarIdAg" bigint, "VarIdPer" bigint, "VarX509Certificate" bytea, "VarX509CertificateEncrypt" bytea, "VarIdCA" bigint, "VarVerAcc" bigint, "VarGuidAcc" text, "VarAliasAcc" text, "VarAccLevel" double precision, OUT "VarReturnId" bigint) LANGUAGE sql AS $$
  INSERT INTO dbo."Account" ("IdSp", "IdAg", "IdPer", "X509Certificate", "X509CertificateEncrypt", "IdCA", "VerAcc", "GuidAcc", "AliasAcc", "AccLevel") VALUES ("VarIdSp", "VarIdAg", "VarIdPer", "VarX509Certificate", "VarX509CertificateEncrypt", "VarIdCA", "VarVerAcc", "VarGuidAcc", "VarAliasAcc", "VarAccLevel") RETURNING "IdAcc"$$;
CREATE FUNCTION dbo."Account_Update"("VarIdAcc" bigint, "VarIdSp" bigint, "VarIdAg" bigint, "VarIdPer" bigint, "VarX509Certificate" bytea, "VarX509CertificateEncrypt" bytea, "VarIdCA" bigint, "VarVerAcc" bigint, "VarAliasAcc" text, OUT "VarIsUpdate" integer, "VarAccLevel" double precision) LANGUAGE sql AS $$
  WITH u AS (UPDATE dbo."Account" SET "IdSp" = "VarIdSp", "IdAg" = "VarIdAg", "IdPer" = "VarIdPer", "X509Certificate" = "VarX509Certificate", "X509CertificateEncrypt" = "VarX509CertificateEncrypt", "IdCA" = "VarIdCA", "VerAcc" = "VarVerAcc", "AliasAcc" = "VarAliasAcc", "AccLevel" = "VarAccLevel" WHERE "IdAcc" = "VarIdAcc" RETURNING 1) SELECT count(*)::integer FROM u$$;
CREATE FUNCTION dbo."Account_Delete"("VarIdAcc" bigint) RETURNS void LANGUAGE sql AS $$
  DELETE FROM dbo."Account" WHERE "IdAcc" = "VarIdAcc"$$;
CREATE FUNCTION dbo."Account_Import"("VarGuidSp" text, "VarGuidAg" text, "VarGuidPer" text, "VarX509Certificate" bytea, "VarX509CertificateEncrypt" bytea, "VarIdCA" bigint, "VarVerAcc" bigint, "VarGuidAcc" text, "VarAliasAcc" text, "VarAccLevel" double precision, OUT "VarReturnId" bigint) LANGUAGE plpgsql AS $$
  BEGIN UPDATE dbo."Account" SET "IdSp" = (SELECT "IdSp" FROM dbo."Space" WHERE "GuidSp" = "VarGuidSp" LIMIT 1), "IdAg" = (SELECT "IdAg" FROM dbo."Agent" WHERE "GuidAg" = "VarGuidAg" LIMIT 1), "IdPer" = (SELECT "IdPer" FROM dbo."Persons" WHERE "GuidPer" = "VarGuidPer" LIMIT 1), "X509Certificate" = "VarX509Certificate", "X509CertificateEncrypt" = "VarX509CertificateEncrypt", "IdCA" = "VarIdCA", "VerAcc" = "VarVerAcc", "AliasAcc" = "VarAliasAcc", "AccLevel" = "VarAccLevel" WHERE "GuidAcc" = "VarGuidAcc" RETURNING "IdAcc" INTO "VarReturnId";
  IF NOT FOUND THEN INSERT INTO dbo."Account" ("IdSp", "IdAg", "IdPer", "X509Certificate", "X509CertificateEncrypt", "IdCA", "VerAcc", "AliasAcc", "AccLevel", "GuidAcc") VALUES ((SELECT "IdSp" FROM dbo."Space" WHERE "GuidSp" = "VarGuidSp" LIMIT 1), (SELECT "IdAg" FROM dbo."Agent" WHERE "GuidAg" = "VarGuidAg" LIMIT 1), (SELECT "IdPer" FROM dbo."Persons" WHERE "GuidPer" = "VarGuidPer" LIMIT 1), "VarX509Certificate", "VarX509CertificateEncrypt", "VarIdCA", "VarVerAcc", "VarAliasAcc", "VarAccLevel", "VarGuidAcc") RETURNING "IdAcc" INTO "VarReturnId"; END IF; END$$;
CREATE FUNCTION dbo."AccountVer_Select"("VarVerAcc" bigint) RETURNS SETOF dbo."AccountInfo" LANGUAGE sql AS $$
  SELECT * FROM dbo."AccountInfo" WHERE "VarVerAcc" IS NULL OR "VerAcc" > "VarVerAcc"$$;
CREATE FUNCTION dbo."AccountCertifacet_Select"("VarX509Certificate" bytea) RETURNS SETOF dbo."AccountInfo" LANGUAGE sql AS $$
  SELECT * FROM dbo."AccountInfo" WHERE "X509Certificate" = "VarX509Certificate" OR "X509CertificateEncrypt" = "VarX509Certificate"$$;
CREATE FUNCTION dbo."IsAccountCertifacet"("VarX509CertificateSign" bytea) RETURNS SETOF dbo."AccountInfo" LANGUAGE sql AS $$
  SELECT * FROM dbo."AccountInfo" WHERE "X509Certificate" = "VarX509CertificateSign" OR "IdAcc" IN (SELECT "IdAcc" FROM dbo."AccListSignet" WHERE "X509CertSignet" = "VarX509CertificateSign")$$;
CREATE FUNCTION dbo."AddHistoryCertif"("VarIdAcc" bigint, "VarIdSp" bigint, "VarIdAg" bigint, "VarIdPer" bigint, "VarX509Certificate" bytea, "VarX509CertificateEncrypt" bytea, "VarIdCA" bigint, "VarVerAcc" bigint, OUT "VarReturnIdHC" bigint, OUT "VarReturnIdHCEn" bigint) LANGUAGE plpgsql AS $$
  BEGIN INSERT INTO dbo."HistoryCertif" ("Certificate", "IdAg", "IdPer", "IdCA", "IdAcc", "IdSp", "DateHist", "GuidHC", "VerHC")
  SELECT "VarX509Certificate", "VarIdAg", "VarIdPer", "VarIdCA", "VarIdAcc", "VarIdSp", now(), gen_random_uuid()::text, coalesce(max("VerHC") + 1, 1) FROM dbo."HistoryCertif"
  RETURNING "IdHisCer" INTO "VarReturnIdHC";
  INSERT INTO dbo."HistoryCertifEncrypt" ("Certificate", "IdAg", "IdPer", "IdCA", "IdAcc", "IdSp", "DateHist", "GuidHCEn", "VerHCEn")
  SELECT "VarX509CertificateEncrypt", "VarIdAg", "VarIdPer", "VarIdCA", "VarIdAcc", "VarIdSp", now(), gen_random_uuid()::text, coalesce(max("VerHCEn") + 1, 1) FROM dbo."HistoryCertifEncrypt"
  RETURNING "IdHisCerEn" INTO "VarReturnIdHCEn"; END$$;
CREATE FUNCTION dbo."HistoryCertif_Import"("VarCertificate" bytea, "VarDateHist" timestamp, "VarGuidHC" text, "VarVerHC" bigint, "VarGuidAcc" text, OUT "VarReturnId" bigint) LANGUAGE plpgsql AS $$
  BEGIN UPDATE dbo."HistoryCertif" SET "Certificate" = "VarCertificate", "DateHist" = "VarDateHist", "VerHC" = "VarVerHC", "IdAcc" = (SELECT "IdAcc" FROM dbo."Account" WHERE "GuidAcc" = "VarGuidAcc" LIMIT 1), "IdSp" = (SELECT "IdSp" FROM dbo."Account" WHERE "GuidAcc" = "VarGuidAcc" LIMIT 1), "IdAg" = (SELECT "IdAg" FROM dbo."Account" WHERE "GuidAcc" = "VarGuidAcc" LIMIT 1), "IdPer" = (SELECT "IdPer" FROM dbo."Account" WHERE "GuidAcc" = "VarGuidAcc" LIMIT 1), "IdCA" = (SELECT "IdCA" FROM dbo."Account" WHERE "GuidAcc" = "VarGuidAcc" LIMIT 1) WHERE "GuidHC" = "VarGuidHC" RETURNING "IdHisCer" INTO "VarReturnId";
  IF NOT FOUND THEN INSERT INTO dbo."HistoryCertif" ("Certificate", "DateHist", "VerHC", "IdAcc", "IdSp", "IdAg", "IdPer", "IdCA", "GuidHC") VALUES ("VarCertificate", "VarDateHist", "VarVerHC", (SELECT "IdAcc" FROM dbo."Account" WHERE "GuidAcc" = "VarGuidAcc" LIMIT 1), (SELECT "IdSp" FROM dbo."Account" WHERE "GuidAcc" = "VarGuidAcc" LIMIT 1), (SELECT "IdAg" FROM dbo."Account" WHERE "GuidAcc" = "VarGuidAcc" LIMIT 1), (SELECT "IdPer" FROM dbo."Account" WHERE "GuidAcc" = "VarGuidAcc" LIMIT 1), (SELECT "IdCA" FROM dbo."Account" WHERE "GuidAcc" = "VarGuidAcc" LIMIT 1), "VarGuidHC") RETURNING "IdHisCer" INTO "VarReturnId"; END IF; END$$;
CREATE VIEW dbo."HistoryCertifVer" AS SELECT h.*, a."GuidAcc" FROM dbo."HistoryCertif" h LEFT JOIN dbo."Account" a ON a."IdAcc" = h."IdAcc";
CREATE FUNCTION dbo."HistoryCertifVer_Select"("VarVerHC" bigint) RETURNS SETOF dbo."HistoryCertifVer" LANGUAGE sql AS $$
  SELECT * FROM dbo."HistoryCertifVer" WHERE "VarVerHC" IS NULL OR "VerHC" > "VarVerHC"$$;
CREATE FUNCTION dbo."HistoryCertifEncrypt_Import"("VarCertificate" bytea, "VarDateHist" timestamp, "VarGuidHCEn" text, "VarVerHCEn" bigint, "VarGuidAcc" text, OUT "VarReturnId" bigint) LANGUAGE plpgsql AS $$
  BEGIN UPDATE dbo."HistoryCertifEncrypt" SET "Certificate" = "VarCertificate", "DateHist" = "VarDateHist", "VerHCEn" = "VarVerHCEn", "IdAcc" = (SELECT "IdAcc" FROM dbo."Account" WHERE "GuidAcc" = "VarGuidAcc" LIMIT 1), "IdSp" = (SELECT "IdSp" FROM dbo."Account" WHERE "GuidAcc" = "VarGuidAcc" LIMIT 1), "IdAg" = (SELECT "IdAg" FROM dbo."Account" WHERE "GuidAcc" = "VarGuidAcc" LIMIT 1), "IdPer" = (SELECT "IdPer" FROM dbo."Account" WHERE "GuidAcc" = "VarGuidAcc" LIMIT 1), "IdCA" = (SELECT "IdCA" FROM dbo."Account" WHERE "GuidAcc" = "VarGuidAcc" LIMIT 1) WHERE "GuidHCEn" = "VarGuidHCEn" RETURNING "IdHisCerEn" INTO "VarReturnId";
  IF NOT FOUND THEN INSERT INTO dbo."HistoryCertifEncrypt" ("Certificate", "DateHist", "VerHCEn", "IdAcc", "IdSp", "IdAg", "IdPer", "IdCA", "GuidHCEn") VALUES ("VarCertificate", "VarDateHist", "VarVerHCEn", (SELECT "IdAcc" FROM dbo."Account" WHERE "GuidAcc" = "VarGuidAcc" LIMIT 1), (SELECT "IdSp" FROM dbo."Account" WHERE "GuidAcc" = "VarGuidAcc" LIMIT 1), (SELECT "IdAg" FROM dbo."Account" WHERE "GuidAcc" = "VarGuidAcc" LIMIT 1), (SELECT "IdPer" FROM dbo."Account" WHERE "GuidAcc" = "VarGuidAcc" LIMIT 1), (SELECT "IdCA" FROM dbo."Account" WHERE "GuidAcc" = "VarGuidAcc" LIMIT 1), "VarGuidHCEn") RETURNING "IdHisCerEn" INTO "VarReturnId"; END IF; END$$;
CREATE VIEW dbo."HistoryCertifEncryptVer" AS SELECT h.*, a."GuidAcc" FROM dbo."HistoryCertifEncrypt" h LEFT JOIN dbo."Account" a ON a."IdAcc" = h."IdAcc";
CREATE FUNCTION dbo."HistoryCertifEncryptVer_Select"("VarVerHCEn" bigint) RETURNS SETOF dbo."HistoryCertifEncryptVer" LANGUAGE sql AS $$
  SELECT * FROM dbo."HistoryCertifEncryptVer" WHERE "VarVerHCEn" IS NULL OR "VerHCEn" > "VarVerHCEn"$$;
CREATE FUNCTION dbo."AccGrList_Import"("VarGuidAccGr" text, "VarGuidAcc" text, "VarGuidAccGrList" text, "VarVerAccGrList" bigint, OUT "VarReturnId" bigint) LANGUAGE plpgsql AS $$
  BEGIN UPDATE dbo."AccGrList" SET "IdAccGr" = (SELECT "IdAccGr" FROM dbo."AccGroup" WHERE "GuidAccGr" = "VarGuidAccGr" LIMIT 1), "IdAcc" = (SELECT "IdAcc" FROM dbo."Account" WHERE "GuidAcc" = "VarGuidAcc" LIMIT 1), "VerAccGrList" = "VarVerAccGrList", "IsDelete" = 0 WHERE "GuidAccGrList" = "VarGuidAccGrList" RETURNING "IdAccGrList" INTO "VarReturnId";
  IF NOT FOUND THEN INSERT INTO dbo."AccGrList" ("IdAccGr", "IdAcc", "VerAccGrList", "IsDelete", "GuidAccGrList") VALUES ((SELECT "IdAccGr" FROM dbo."AccGroup" WHERE "GuidAccGr" = "VarGuidAccGr" LIMIT 1), (SELECT "IdAcc" FROM dbo."Account" WHERE "GuidAcc" = "VarGuidAcc" LIMIT 1), "VarVerAccGrList", 0, "VarGuidAccGrList") RETURNING "IdAccGrList" INTO "VarReturnId"; END IF; END$$;
CREATE FUNCTION dbo."AccGrList_GUID_Delete"("VarGuidAccGrList" text, "VarGuidAcc" text) RETURNS void LANGUAGE sql AS $$
  DELETE FROM dbo."AccGrList" WHERE "GuidAccGrList" = "VarGuidAccGrList" AND "IdAcc" IN (SELECT "IdAcc" FROM dbo."Account" WHERE "GuidAcc" = "VarGuidAcc")$$;
CREATE VIEW dbo."AccGrListVer" AS SELECT l.*, a."GuidAcc", g."GuidAccGr" FROM dbo."AccGrList" l LEFT JOIN dbo."Account" a ON a."IdAcc" = l."IdAcc" LEFT JOIN dbo."AccGroup" g ON g."IdAccGr" = l."IdAccGr";
CREATE FUNCTION dbo."AccGrListVer_Select"("VarVerAccGrList" bigint) RETURNS SETOF dbo."AccGrListVer" LANGUAGE sql AS $$
  SELECT * FROM dbo."AccGrListVer" WHERE "VarVerAccGrList" IS NULL OR "VerAccGrList" > "VarVerAccGrList"$$;
CREATE VIEW dbo."MessageInfo" AS SELECT mh.*, t."NameTypeMes", d."IdGlobalRef", d."IdParentRef", s."AliasFull" AS "StrSender",
  (SELECT count(*) FROM dbo."MesRecievers" r WHERE r."IdMesHead" = mh."IdMesHead" AND r."IdStatusMes" = 6) AS "CountErrReciev",
  (SELECT min(a."IdAt") FROM dbo."Attachments" a WHERE a."IdMesHead" = mh."IdMesHead") AS "IdAt",
  s."EDRPOU", s."FullName", s."FamilyName", s."Name", s."Patronymic"
  FROM dbo."MessageHead" mh LEFT JOIN dbo."TypeMessage" t ON t."IdTypeMes" = mh."IdTypeMes" LEFT JOIN dbo."DirTree" d ON d."IdDirTree" = mh."IdDirTree"
  LEFT JOIN dbo."AccountInfo" s ON s."IdAcc" = mh."IdAccSender";
CREATE FUNCTION dbo."FindMessage"("VarIdMesHead" bigint, "VarIdAcc" bigint, "VarMesGuid" text) RETURNS SETOF dbo."MessageInfo" LANGUAGE sql AS $$
  SELECT * FROM dbo."MessageInfo" WHERE ("VarIdMesHead" IS NULL OR "IdMesHead" = "VarIdMesHead") AND ("VarIdAcc" IS NULL OR "IdAcc" = "VarIdAcc") AND ("VarMesGuid" IS NULL OR "MesGuid" = "VarMesGuid")$$;
CREATE FUNCTION dbo."FindMessageMesGuid"("VarMesGuid" text, "VarIdAcc" bigint) RETURNS SETOF dbo."MessageInfo" LANGUAGE sql AS $$
  SELECT * FROM dbo."MessageInfo" WHERE ("VarMesGuid" IS NULL OR "MesGuid" = "VarMesGuid") AND ("VarIdAcc" IS NULL OR "IdAcc" = "VarIdAcc")$$;
CREATE FUNCTION dbo."MessageHead_Select"("VarIdMesHead" bigint, "VarIdDirTree" bigint, "VarIdAcc" bigint, "VarDateBeg" timestamp, "VarDateEnd" timestamp) RETURNS SETOF dbo."MessageInfo" LANGUAGE sql AS $$
  SELECT * FROM dbo."MessageInfo" WHERE ("VarIdMesHead" IS NULL OR "IdMesHead" = "VarIdMesHead") AND ("VarIdDirTree" IS NULL OR "IdDirTree" = "VarIdDirTree") AND ("VarIdAcc" IS NULL OR "IdAcc" = "VarIdAcc") AND ("VarDateBeg" IS NULL OR "DateClient" >= "VarDateBeg") AND ("VarDateEnd" IS NULL OR "DateClient" <= "VarDateEnd")$$;
CREATE FUNCTION dbo."MessageHead_Delete"("VarIdMesHead" bigint) RETURNS void LANGUAGE sql AS $$
  DELETE FROM dbo."MesRecievers" WHERE "IdMesHead" = "VarIdMesHead";
  DELETE FROM dbo."Attachments" WHERE "IdMesHead" = "VarIdMesHead";
  DELETE FROM dbo."SignLetters" WHERE "IdMesHead" = "VarIdMesHead";
  DELETE FROM dbo."MessageHead" WHERE "IdMesHead" = "VarIdMesHead";$$;
CREATE FUNCTION dbo."SetMessageStatus_Update"("VarIdAcc" bigint, "VarIdDirTree" bigint, "VarMesGuid" text, "VarDateRecieve" timestamp, "VarIdStatusMes" bigint, "VarRecieverX509Certificate" bytea) RETURNS void LANGUAGE sql AS $$
  UPDATE dbo."MesRecievers" r SET "IdStatusMes" = "VarIdStatusMes", "DateRecieve" = coalesce("VarDateRecieve", r."DateRecieve") FROM dbo."MessageHead" mh, dbo."Account" a
  WHERE mh."IdMesHead" = r."IdMesHead" AND a."IdAcc" = r."IdAccReciever" AND mh."MesGuid" = "VarMesGuid" AND mh."IdAcc" = "VarIdAcc"
  AND ("VarRecieverX509Certificate" IS NULL OR a."X509Certificate" = "VarRecieverX509Certificate");
  UPDATE dbo."MessageHead" SET "IdDirTree" = coalesce("VarIdDirTree", "IdDirTree") WHERE "MesGuid" = "VarMesGuid" AND "IdAcc" = "VarIdAcc";$$;
CREATE FUNCTION dbo."SetMessageStatusResendMessage_Update"("VarIdAcc" bigint, "VarMesGuid" text, "VarIdAccReciever" bigint, "VarGuidAccReciever" text, "VarIdStatusMes" bigint) RETURNS void LANGUAGE sql AS $$
  UPDATE dbo."MesRecievers" r SET "IdStatusMes" = "VarIdStatusMes" FROM dbo."MessageHead" mh, dbo."Account" a
  WHERE mh."IdMesHead" = r."IdMesHead" AND a."IdAcc" = r."IdAccReciever" AND mh."MesGuid" = "VarMesGuid" AND mh."IdAcc" = "VarIdAcc" AND (a."IdAcc" = "VarIdAccReciever" OR a."GuidAcc" = "VarGuidAccReciever")$$;
CREATE FUNCTION dbo."SetMessageStatusMesRecievers_Update"("VarIdAcc" bigint, "VarMesGuid" text, "VarIdStatusMes" bigint) RETURNS void LANGUAGE sql AS $$
  UPDATE dbo."MesRecievers" r SET "IdStatusMes" = "VarIdStatusMes" FROM dbo."MessageHead" mh, dbo."Account" a
  WHERE mh."IdMesHead" = r."IdMesHead" AND a."IdAcc" = r."IdAccReciever" AND mh."MesGuid" = "VarMesGuid" AND (mh."IdAcc" = "VarIdAcc" OR r."IdAccReciever" = "VarIdAcc")$$;
CREATE FUNCTION dbo."Attachments_Select"("VarIdMesHead" bigint) RETURNS SETOF dbo."Attachments" LANGUAGE sql AS $$
  SELECT * FROM dbo."Attachments" WHERE "IdMesHead" = "VarIdMesHead"$$;
CREATE FUNCTION dbo."Attachments_Find"("VarIdMesHead" bigint, "VarAtGuid" text) RETURNS SETOF dbo."Attachments" LANGUAGE sql AS $$
  SELECT * FROM dbo."Attachments" WHERE "IdMesHead" = "VarIdMesHead" AND "AtGuid" = "VarAtGuid"$$;
CREATE FUNCTION dbo."SignLetters_Select"("VarIdMesHead" bigint) RETURNS SETOF dbo."SignLetters" LANGUAGE sql AS $$
  SELECT * FROM dbo."SignLetters" WHERE "IdMesHead" = "VarIdMesHead"$$;
CREATE VIEW dbo."MesRecieversInfo" AS SELECT r.*, s."NameStatusMes", a."AliasFull", a."GuidAcc", a."EDRPOU", a."FullName", a."FamilyName", a."Name", a."Patronymic", a."AliasAcc",
  a."X509Certificate" AS "RecieverSignCertificate", a."X509CertificateEncrypt" AS "RecieverEncriptedCertificate" FROM dbo."MesRecievers" r LEFT JOIN dbo."StatusMessage" s ON s."IdStatusMes" = r."IdStatusMes" LEFT JOIN dbo."AccountInfo" a ON a."IdAcc" = r."IdAccReciever";
CREATE FUNCTION dbo."MesRecievers_Select"("VarIdMesHead" bigint) RETURNS SETOF dbo."MesRecieversInfo" LANGUAGE sql AS $$
  SELECT * FROM dbo."MesRecieversInfo" WHERE "IdMesHead" = "VarIdMesHead"$$;
CREATE FUNCTION dbo."MesRecievers_Delete"("VarIdMes" bigint) RETURNS void LANGUAGE sql AS $$
  DELETE FROM dbo."MesRecievers" WHERE "IdMes" = "VarIdMes"$$;
