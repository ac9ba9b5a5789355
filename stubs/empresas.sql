-- Stand-in for the database of the program whose companies this tool looks up: it belongs to that
-- program and can't be had, so this holds only the tables and columns that the query in
-- Form1.button1_Click names.
CREATE TABLE TABEMPRESAS (CODIGO INTEGER NOT NULL);
CREATE TABLE TABFILIAL (CODIGO INTEGER NOT NULL, CODIGOEMPRESA INTEGER NOT NULL, NOME VARCHAR(100), CNPJ VARCHAR(18));
CREATE TABLE TABFILAEMPRESA (CODIGOEMPRESA INTEGER NOT NULL, CODIGOFILIAL INTEGER NOT NULL);
