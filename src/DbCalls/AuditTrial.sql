-- The audit table and the procedure InsertPGAuditTrial that AuditTrial calls on the "AuditTrial" connection
-- string. PostgreSQL's dialect: the SQL Server stand-in (stubs/SqlServer) runs a stored procedure as the
-- function of the same name.
create table if not exists PGAuditTrial (
    Id bigserial primary key,
    UserID text,
    SessionID text,
    IPAddress text,
    PageAccessed text,
    RequestedOn timestamp,
    ControllerName text,
    ActionName text,
    Headers text,
    BodyData text,
    ThreatScore int
);

create or replace function InsertPGAuditTrial(UserID text, SessionID text, IPAddress text, PageAccessed text,
    RequestedOn timestamp, ControllerName text, ActionName text, Headers text, BodyData text, ThreatScore int)
returns void language sql as $$
    insert into PGAuditTrial (UserID, SessionID, IPAddress, PageAccessed, RequestedOn, ControllerName, ActionName,
        Headers, BodyData, ThreatScore)
    values ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10);
$$;
