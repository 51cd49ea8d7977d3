-- Loads the Pos_Move database for the SQL Server stand-in (PostgreSQL dialect; see stubs/SqlServer/Program.cs).
\i tables.sql
\i list.sql
\i seed.sql
\i manage.sql
\i lines.sql
\i payments.sql
\i actions.sql
\i dialogs.sql
