-- Tables: stores, employees, settings, permissions, devices, line captions, document headers and lines.
create schema details;
create schema phrase;
create schema com;

create table store_info (store_id int primary key, name varchar(100) not null, is_active boolean not null default true,
  is_warehouse boolean not null default false, "index" int not null default 0);
create table db_emp_id_vs_emp_name (emp_id int primary key, emp varchar(100) not null, is_active boolean not null default true,
  "order" int not null default 0, emp_ord int not null default 0);
create table main_settings (name varchar(100), company_id int, value varchar(500), primary key (name, company_id));
-- A row with is_view_only puts the user's screens of that namespace in read-only mode.
create table details.move_permission (form_namespace varchar(100), user_id int, is_view_only boolean not null, primary key (form_namespace, user_id));
create table com.move_filter_device (store_id int primary key references store_info, device_id varchar(50) not null, name varchar(100));
-- Captions of the lines' extra columns ArchiveNo1..5, in order.
create table pos_move_columns (id int primary key, name varchar(100) not null);

-- Document header (Manage writes the first block of columns; the list reads the rest too).
create table d01posmovehead (
  full_id serial primary key, systemdate timestamp not null default localtimestamp, movedate timestamp not null,
  from_wh_id int not null, memo varchar(200), refcompanyname varchar(200), cashamount numeric(18,2) not null default 0,
  noncashamount numeric(18,2) not null default 0, user_id int, deleted_user_id int, is_confirmed boolean not null default false,
  -- paid in cash, by card, by bank and on credit (the payments procedure); cashamount and noncashamount keep what the header's save sends
  cash_paid numeric(18,2) not null default 0, card_paid numeric(18,2) not null default 0, bank_amount numeric(18,2) not null default 0,
  credit_amount numeric(18,2) not null default 0,
  accuser_id int, acccardnumber varchar(20), suulgats_id int, tat_emp_id int, last_upd_by varchar(500),
  wrong_confirmed boolean not null default false, wrong_dsc varchar(500), wrong_confirmed_user_id int, wrong_confirmed_time timestamp,
  action_type varchar(20) not null default 'sale', cart_id int not null default 0, bill_number varchar(50),
  is_locked varchar(100), new_device varchar(50), of_full_id varchar(50), request_transfer_id int, request_perished_movement_id int,
  is_editable boolean not null default true, -- PMain's row flag for edit, delete and void
  ebarimt_id varchar(50), ebarimt_number varchar(50), ebarimt_msg varchar(500), ebarimt_answer varchar(500));

-- Document lines.
create table d02posmoveline (
  id serial primary key, full_id int not null references d01posmovehead on delete cascade, product_id int,
  product_name varchar(200), quantity numeric(18,3) not null, price numeric(18,2) not null, discount numeric(18,2) not null default 0,
  bx5299038961 varchar(50), bx5299038962 varchar(50), bx5299038963 varchar(50), bx5299038964 varchar(50), bx5299038965 varchar(50));

create view doc_move_into as select full_id::varchar(50) as full_id, movedate as doc_date from d01posmovehead;
