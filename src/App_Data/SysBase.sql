create table SysCompany (sCompany nvarchar(100), sLience ntext);
