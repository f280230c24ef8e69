-- Stand-in for the sign-in service, which is not rebuilt: it adds the live block DEMO for user ADMIN.
INSERT INTO ZZLIVE_BLOCK (LIVE_BLOCK, LOGON_ID, LOGON_LANG) VALUES ('DEMO', 'ADMIN', 'EN');
