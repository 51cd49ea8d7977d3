-- Lines: products, barcodes, stock and series; the line editor's procedures; receipt lines; journal items; bundles;
-- the spreadsheet import; the EMD receipt import. Hidden names (bz…/bx… tokens) are served under the token the caller sends or reads.

-- Products (ids 101..105 are the seeded lines' products), their barcodes, stock per batch and quantity offers.
create table t_products (id serial primary key, code varchar(50) not null, name varchar(200) not null, warehouse_id int,
  price numeric(18,2) not null default 0, unit varchar(20) not null default 'ш', unit_rate numeric(18,3) not null default 1,
  bz69643461 boolean not null default true, created_by int);
create table t_product_barcodes (product_id int not null references t_products, barcode varchar(50) primary key);
create table product_stock (product_id int references t_products, warehouse_id int, series_no varchar(50) not null default '',
  series_qty numeric(18,3) not null default 0, exp_date timestamp, qty numeric(18,3) not null,
  primary key (product_id, warehouse_id, series_no, series_qty));
-- A product's offer: the event_price and note the line editor's automatic discount reads (ManageLine.cs).
create table product_offer (product_id int primary key references t_products, bz69641108 varchar(100) not null, bz69641089 numeric(18,3) not null,
  event_price numeric(18,2) not null, note varchar(200));

-- The document lines get the line editor's columns, and the line id under the name Manage deletes by.
alter table d02posmoveline add column if not exists barcode varchar(50), add column if not exists unit_rate numeric(18,3) not null default 1,
  add column if not exists memo varchar(200), add column if not exists series_no varchar(100),
  add column if not exists series_qty numeric(18,3), add column if not exists exp_date timestamp, add column if not exists nd_line_id int,
  add column if not exists joritem_id varchar(100), add column if not exists workstation varchar(500),
  add column if not exists d02posmoveline_id int generated always as (id) stored;

-- Products of a warehouse (ManageLine.LoadProducts).
create function bz69642415(bz69711102 int) returns table (bz69713368 int, bz69707956 text, name text, bz69717582 text, bz69643461 boolean)
language sql stable as $$
  select p.id, p.code, p.name, b.barcode, p.bz69643461 from t_products p left join t_product_barcodes b on b.product_id = p.id
  where p.warehouse_id is null or p.warehouse_id = $1 order by p.id $$;

-- The product name of the document's last line (ManageLine reads it as its first field, productName).
create function bx529849448(bx529911270 text) returns table (bx529849366 text) language sql stable as
$$ select coalesce((select l.product_name from d02posmoveline l
   where l.full_id::text = $1 and l.product_id is not null order by l.id desc limit 1), '') $$;

-- A product (by code): its stock in a warehouse and its offer (ManageLine.cs).
create function bz69648062(bz69707450 text, bz69712427 timestamp, bz69711102 int)
returns table (bz69709261 numeric, bz69641108 text, bz69641089 numeric, bz69640308 numeric, bz69640297 text) language sql stable as $$
  select coalesce((select sum(s.qty) from product_stock s where s.product_id = p.id and s.warehouse_id = $3), 0), o.bz69641108, o.bz69641089,
    o.event_price, o.note
  from t_products p left join product_offer o on o.product_id = p.id where p.code = $1 $$;

-- Batches of a product in a warehouse with the product's offer (read by the host's series chooser and ManageLine.cs).
create function fn_product_series(group_num text, warehouse_id int, date_end timestamp)
returns table (bz69713369 boolean, bz69717726 text, bz69717706 numeric, bz69713008 timestamp, bz69709261 numeric, bz69641108 text,
  bz69641089 numeric, bz69640308 numeric, bz69640297 text, bz69640261 numeric, bz69640247 text) language sql stable as $$
  select false, s.series_no, s.series_qty, s.exp_date, s.qty, o.bz69641108, o.bz69641089, o.event_price, o.note, 0::numeric, null::text
  from product_stock s join t_products p on p.id = s.product_id left join product_offer o on o.product_id = p.id
  where p.code = $1 and s.warehouse_id = $2 and s.qty > 0 and (s.exp_date is null or s.exp_date >= $3::date)
  order by s.exp_date nulls last, s.series_no $$;

-- Line insert: a saved document's id or, for an unsaved one, its creation time; returns the new line id.
create function bz69645864(bz69709106 text, bz69699064 timestamp, bz69730132 text, bz69707450 text, bz69707435 numeric,
  bz69667840 numeric, bz69717506 numeric, bz69717751 numeric, bz69723360 text, bz69711724 int, bz69726641 text, bz69717692 numeric,
  bz69726638 timestamp, bz69670890 int, bz69642820 text, bz69717786 boolean, bz69709089 text) returns table (id int) language sql as $$
  insert into d02posmoveline (full_id, systemdate, barcode, product_id, product_name, quantity, unit_rate, price, discount, memo, user_id,
    series_no, series_qty, exp_date, nd_line_id, joritem_id, workstation)
  select $1::int, $2, $3, p.id, p.name, $5 / $6, $6, $7 * $6, ($7 - coalesce($8, $7)) * $6, $9, $10, $11, $12, $13, nullif($14, -1),
    nullif($15, ''), $17
  from t_products p where p.code = $4
  returning id $$;

-- Receipt lines (the goods received that a document's lines are filled from).
create table fnd_line (id serial primary key, full_id int, doc_date timestamp, nomlolt_id varchar(200), tuhai varchar(200),
  quantity numeric(18,3), price numeric(18,2), amount numeric(18,2), unit_amount numeric(18,2), vat_amount numeric(18,2),
  discount numeric(18,2) not null default 0, client_desc varchar(500), user_id int, o_dtl_id varchar(100), is_grouped_item numeric);

-- The document's receipt lines not yet used.
create function fnd_choose_line(full_id text) returns table (id int, nomlolt_id text, tuhai text, quantity numeric, price numeric, amount numeric)
language sql stable as $$ select f.id, f.nomlolt_id, f.tuhai, f.quantity, f.price, f.amount from fnd_line f
  where f.full_id::text = $1 and f.o_dtl_id is null order by f.id $$;
create function bz69648181(bz69709106 text) returns table (bz69713368 int) language sql stable as
$$ select c.id from fnd_choose_line($1) c $$;
-- One receipt line (ManageLine.cs).
create function bz69647794(bz69670890 int) returns table (bz69644820 int, bz69702874 numeric, bz69702675 numeric) language sql stable as
$$ select f.quantity::int, f.discount, f.price from fnd_line f where f.id = $1 $$;

-- Fills the target document line from the source receipt line (-1: unlinks the target) and marks the source used.
create function fnd_line_nup_buulga(full_id text, target_fnd_line_id int, source_fnd_line_id int, user_id int, client_desc text)
returns void language plpgsql as $$
begin
  update fnd_line set o_dtl_id = null where o_dtl_id = $2::text;
  if $3 = -1 then return; end if;
  update d02posmoveline l set quantity = f.quantity, price = f.price, discount = f.discount, nd_line_id = f.id, user_id = $4, memo = $5
  from fnd_line f where f.id = $3 and l.id = $2 and l.full_id::text = $1;
  if not found then raise exception 'Мөр олдсонгүй: %', $2; end if;
  update fnd_line set o_dtl_id = $2::text where id = $3;
end $$;

create table nd_move_mt (nd varchar(200), move_id int, ndline_id int, et_user int, insert_mac_address varchar(500));
create function fn_ndline_in_application(nd text) returns table (id int) language sql stable as
$$ select f.id from fnd_line f where f.full_id::text = $1 and f.o_dtl_id is null order by f.id $$;

-- Journal (Z report) items of a document.
create table journal_item (joritem_id serial primary key, full_id int, print_id int, aa numeric(18,2), journal_item varchar(500));
create function mti_get_j_or_all_item(full_id text) returns table (joritem_id int, print_id int, aa numeric, journal_item text)
language sql stable as $$ select j.joritem_id, j.print_id, j.aa, j.journal_item from journal_item j where j.full_id::text = $1 order by j.joritem_id $$;
create function bz69644807(bz69709106 text) returns table (bz69702260 int) language sql stable as
$$ select j.joritem_id from mti_get_j_or_all_item($1) j $$;

-- Bundles of items, valid for a warehouse between two dates.
create table bagts (id serial primary key, code varchar(50) not null, name varchar(200) not null, warehouse_id int not null,
  start_date timestamp not null, end_date timestamp not null);
create table bagts_item (id serial primary key, bagts_id int not null references bagts, product_id int, product_name varchar(200),
  product_code varchar(50), qty numeric(18,3), unit_qty numeric(18,3), amount numeric(18,2), vat_amount numeric(18,2));

-- Spreadsheet import: the imported rows of a POS and day (STDate is the day they were added for).
create table pos_std_header (id serial primary key, product_id int, barcode varchar(50), quantity numeric(18,3), cost_price numeric(18,2),
  unit_price numeric(18,2), batch_no varchar(200), exp_date timestamp, adddate timestamp, adduserid int, posid varchar(200),
  stdate timestamp generated always as (adddate) stored, sk int);
create function pos_std_check(posid text, stdate timestamp, userid int) returns table (id int) language sql stable as
$$ select h.id from pos_std_header h where h.posid is not distinct from $1 and h.stdate = $2 $$;
-- The product by id, or by barcode.
create type done_row as (id int, product_id int);
create function done(product_id text default null, barcode text default null) returns setof done_row language sql stable as
$$ select p.id, p.id from t_products p where p.id::text = $1 union all
   select b.product_id, b.product_id from t_product_barcodes b where $1 is null and b.barcode = $2 $$;
-- The barcode's link to the product.
create function done2(product_id text, barcode text) returns table (linked text) language sql stable as
$$ select b.barcode from t_product_barcodes b where b.product_id::text = $1 and b.barcode = $2 $$;
create function price_check(product_id text, whid int) returns table (price numeric) language sql stable as
$$ select p.price from t_products p where p.id::text = $1 and p.price > 0 $$;

-- EMD receipt import: the receipt JSON of a document; the orders (pos_order of payments.sql); the details already
-- imported; the insert, which adds the detail as a receipt row (pos_move_nd, pos_move_detail).
create table emd_receipt (full_id int primary key, receipt_json text not null);
create table emd_receipt_detail (full_id int, pos_move_detail_id int, receipt_id varchar(200), coty_id int, summary varchar(500),
  is_discount_item boolean, movement_datetime timestamp, nd_id int);
create function bz69695844(full_id text) returns table (bz69695844 text) language sql stable as
$$ select coalesce((select r.receipt_json from emd_receipt r where r.full_id::text = $1), '') $$;
create function bz69697080() returns table (pos_order_id int, bz69702675 numeric, bz69702874 numeric) language plpgsql stable as
$$ begin return query select o.pos_order_id, o.bz69702675, o.bz69702874 from pos_order o order by o.pos_order_id; end $$;
create function bz69697070(full_id text) returns table (pos_move_detail_id int) language sql stable as
$$ select d.pos_move_detail_id from emd_receipt_detail d where d.full_id::text = $1 $$;
create function bz69697225(full_id text, receipt_id text, pos_order_id int, coty_id int, amount numeric, amount_main numeric, summary text,
  pos_move_detail_id int, is_discount_item boolean, order_quantity numeric, pos_ajiltan_kod text, movement_datetime timestamp)
returns void language plpgsql as $$
declare nd int;
begin
  insert into pos_move_nd (full_id, pos_order_id, pos_ajiltan_kod, quantity) values ($1::int, $3, $11, $10) returning id into nd;
  insert into pos_move_detail (npmd_id, pos_order_id, amount, amount_main) values (nd, $3, $5, $6);
  insert into emd_receipt_detail values ($1::int, $8, $2, $4, $7, $9, $12, nd);
end $$;

-- Seed: the seeded lines' products with barcodes, stock in store 1, one offer.
insert into t_products (id, code, name, price, unit_rate) values (101, 'P101', 'Сүү 1л', 3500, 1), (102, 'P102', 'Талх', 2500, 1),
  (103, 'P103', 'Гурил 5кг', 15000, 1), (104, 'P104', 'Ус', 1500, 1), (105, 'P105', 'Будаа', 3500, 12);
alter sequence t_products_id_seq restart with 106;
-- Store 2 has manage.sql's flag bz69644604 set.
update store_info set bz69644604 = true where store_id = 2;
insert into t_product_barcodes values (101, '8650001010'), (102, '8650001020'), (103, '8650001030');
insert into product_stock values (101, 1, '', 0, null, 20), (102, 1, '', 0, null, 5), (103, 1, 'L-103', 10, '2027-03-01', 8);
insert into product_offer values (101, 'Бөөний үнэ', 10, 3200, '10-аас дээш 3200');
