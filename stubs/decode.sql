-- Stand-in for Oracle's decode(), which PostgreSQL lacks, in the two forms that the program sends:
-- decode(x, a, r1, else) and decode(x, a, r1, b, r2, else).
create or replace function decode(x text, a text, r1 text, otherwise text) returns text
    language sql immutable as 'select case when x = a then r1 else otherwise end';

create or replace function decode(x text, a text, r1 text, b text, r2 text, otherwise text) returns text
    language sql immutable as 'select case when x = a then r1 when x = b then r2 else otherwise end';
